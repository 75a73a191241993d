// Stand-in for UnityEngine.GUIStyleState (Unity engine, immediate-mode GUI): compile-only.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}
}
