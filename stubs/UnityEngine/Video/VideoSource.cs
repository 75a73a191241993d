// Stand-in for UnityEngine.Video.VideoSource (Unity engine).
namespace UnityEngine.Video
{
	public enum VideoSource
	{
		VideoClip = 0,
		Url = 1
	}
}
