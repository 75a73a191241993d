// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): real HTTP to the URL
// redirected to GAME_SERVER (StandIn.Settings.Redirect), started by Send(); the answer becomes
// visible (isDone, error, downloadHandler) at the start of a frame on the main thread. error is
// null on success and set on a failure or an HTTP status >= 400.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using UnityEngine.StandIn;

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		List<IMultipartFormSection> mForm;
		UnityWebRequestAsyncOperation mOperation;

		public string url { get; set; }
		public string method { get; set; } = "GET";
		public DownloadHandler downloadHandler { get; set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }

		public UnityWebRequest() { }

		public UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
		{
			var r = new UnityWebRequest(uri);
			r.method = "POST";
			r.mForm = multipartFormSections;
			r.downloadHandler = new DownloadHandlerBuffer();
			return r;
		}

		public AsyncOperation Send() { return SendWebRequest(); }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (mOperation != null)
				return mOperation;
			mOperation = new UnityWebRequestAsyncOperation { webRequest = this };
			string target = Settings.Redirect(url);
			string verb = method;
			List<IMultipartFormSection> form = mForm;
			WebFetch.Start(() =>
			{
				var req = new HttpRequestMessage(new HttpMethod(verb), target);
				if (form != null)
				{
					var content = new MultipartFormDataContent();
					foreach (IMultipartFormSection s in form)
					{
						var part = new ByteArrayContent(s.sectionData ?? new byte[0]);
						if (!string.IsNullOrEmpty(s.contentType))
							part.Headers.ContentType = MediaTypeHeaderValue.Parse(s.contentType);
						content.Add(part, s.sectionName);
					}
					req.Content = content;
				}
				return req;
			}, r =>
			{
				responseCode = r.status;
				error = r.error;
				if (downloadHandler != null)
					downloadHandler.mData = r.bytes;
				isDone = true;
			});
			return mOperation;
		}
	}
}
