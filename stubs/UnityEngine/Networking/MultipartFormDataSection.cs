// Stand-in for UnityEngine.Networking.MultipartFormDataSection (Unity engine): a text field of a multipart form.
using System.Text;

namespace UnityEngine.Networking
{
	public class MultipartFormDataSection : IMultipartFormSection
	{
		readonly string mName;
		readonly byte[] mData;

		public MultipartFormDataSection(string name, string data)
		{
			mName = name;
			mData = Encoding.UTF8.GetBytes(data ?? "");
		}

		public string sectionName { get { return mName; } }
		public byte[] sectionData { get { return mData; } }
		public string contentType { get { return "text/plain; charset=utf-8"; } }
	}
}
