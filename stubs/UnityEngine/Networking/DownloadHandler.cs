// Stand-in for UnityEngine.Networking.DownloadHandler (Unity engine): the body of an answer.
namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] mData;

		public byte[] data { get { return mData; } }

		public string text { get { return mData == null ? null : StandIn.WebFetch.Text(mData); } }
	}
}
