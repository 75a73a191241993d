// Stand-in for UnityEngine.GUIStyle (Unity engine, immediate-mode GUI): compile-only.
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			if (other == null)
				return;
			name = other.name;
			font = other.font;
			normal.textColor = other.normal.textColor;
		}

		/// <summary>
		/// A fixed 20 here; Unity measures the wrapped text.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return 20f; }

		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}
}
