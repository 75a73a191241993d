// Stand-in for UnityEngine.GUISkin (Unity engine, immediate-mode GUI): compile-only.
namespace UnityEngine
{
	public class GUISkin : ScriptableObject
	{
		public GUIStyle textField = new GUIStyle();
	}
}
