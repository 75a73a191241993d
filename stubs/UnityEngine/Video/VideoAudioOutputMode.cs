// Stand-in for UnityEngine.Video.VideoAudioOutputMode (Unity engine).
namespace UnityEngine.Video
{
	public enum VideoAudioOutputMode
	{
		None = 0,
		AudioSource = 1,
		Direct = 2
	}
}
