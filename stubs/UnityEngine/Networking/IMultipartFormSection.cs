// Stand-in for UnityEngine.Networking.IMultipartFormSection (Unity engine): one part of a multipart form.
namespace UnityEngine.Networking
{
	public interface IMultipartFormSection
	{
		string sectionName { get; }
		byte[] sectionData { get; }
		string contentType { get; }
	}
}
