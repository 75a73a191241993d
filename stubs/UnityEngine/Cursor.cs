// Stand-in for UnityEngine.Cursor (Unity engine): no cursor is drawn headless.
namespace UnityEngine
{
	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
