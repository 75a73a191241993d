// Stand-in for UnityEngine.Networking.DownloadHandlerBuffer (Unity engine): keeps the answer in memory.
namespace UnityEngine.Networking
{
	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}
}
