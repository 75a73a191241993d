// Stand-in for UnityEngine.Motion (Unity engine): the base of animation clips.
namespace UnityEngine
{
	public class Motion : Object
	{
	}
}
