// Stand-in for UnityEngine.AudioClip (Unity engine): a sound asset; nothing is played headless.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
