using UnityEngine;

public class CBehaviourNickEND : StateMachineBehaviour
{

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        // The Animator's object must carry CNamePanel, or namePanel is null and the next line
        // throws.
        CNamePanel namePanel = animator.GetComponent<CNamePanel>();

        namePanel.mIsEvent = false;
	}
}
