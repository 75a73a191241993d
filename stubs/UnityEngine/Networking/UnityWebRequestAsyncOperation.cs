// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation (Unity engine): what Send()
// returns; a coroutine yielding it goes on when the request is done.
namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }

		public override bool isDone { get { return webRequest.isDone; } }

		public override float progress { get { return webRequest.isDone ? 1f : 0f; } }
	}
}
