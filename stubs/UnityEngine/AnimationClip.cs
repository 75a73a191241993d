// Stand-in for UnityEngine.AnimationClip (Unity engine): an animation asset; nothing is animated headless.
namespace UnityEngine
{
	public class AnimationClip : Motion
	{
	}
}
