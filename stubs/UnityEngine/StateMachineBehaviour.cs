// Stand-in for UnityEngine.StateMachineBehaviour (Unity engine): a script on an animator state. The
// stand-in's Animator raises OnStateExit when a trigger is set (see Animator).
namespace UnityEngine
{
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
