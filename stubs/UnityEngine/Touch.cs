// Stand-in for UnityEngine.Touch (Unity engine): one finger on the screen.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}
}
