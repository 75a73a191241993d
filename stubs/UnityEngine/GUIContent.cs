// Stand-in for UnityEngine.GUIContent (Unity engine, immediate-mode GUI): compile-only.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}
}
