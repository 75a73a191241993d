// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): the state a StateMachineBehaviour hears about.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
	}
}
