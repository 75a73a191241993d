// Stand-in for UnityEngine.GUI (Unity engine, immediate-mode GUI): compile-only, OnGUI is never
// called headless; buttons are never pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();

		public static bool Button(Rect position, string text) { return false; }

		public static void Label(Rect position, string text, GUIStyle style) { }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return text; }

		public static void SetNextControlName(string name) { }

		public static void FocusControl(string name) { }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

		public static void EndScrollView() { }
	}
}
