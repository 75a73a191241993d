// Stand-in for UnityEngine.Ray2D (Unity engine): an origin and a direction.
namespace UnityEngine
{
	public struct Ray2D
	{
		public Vector2 origin;
		public Vector2 direction;

		public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction; }
	}
}
