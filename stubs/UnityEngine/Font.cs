// Stand-in for UnityEngine.Font (Unity engine): a font asset; nothing is drawn headless.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
