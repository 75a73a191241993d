// Stand-in for UnityEngine.RaycastHit2D (Unity engine): what Physics2D.Raycast hit, if anything.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}
}
