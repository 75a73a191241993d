// Stand-in for UnityEngine.Collider2D (Unity engine): a 2D shape used by Physics2D queries and the
// trigger messages. Its world shape comes from the transform's position and lossy scale (no rotation).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 Center
		{
			get
			{
				Vector3 p = transform.position, s = transform.lossyScale;
				return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			}
		}

		// half extents of the box, or (radius, 0) of the circle
		internal virtual Vector2 Half { get { return Vector2.zero; } }
		internal virtual bool IsCircle { get { return false; } }

		internal bool Contains(Vector2 p)
		{
			Vector2 c = Center, h = Half;
			if (IsCircle)
				return (p - c).magnitude <= h.x;
			return System.Math.Abs(p.x - c.x) <= h.x && System.Math.Abs(p.y - c.y) <= h.y;
		}

		internal bool Overlaps(Collider2D o)
		{
			if (IsCircle && o.IsCircle)
				return (Center - o.Center).magnitude <= Half.x + o.Half.x;
			if (!IsCircle && !o.IsCircle)
				return System.Math.Abs(Center.x - o.Center.x) <= Half.x + o.Half.x && System.Math.Abs(Center.y - o.Center.y) <= Half.y + o.Half.y;
			Collider2D box = IsCircle ? o : this, circle = IsCircle ? this : o;
			Vector2 bc = box.Center, bh = box.Half, cc = circle.Center;
			Vector2 near = new Vector2(System.Math.Clamp(cc.x, bc.x - bh.x, bc.x + bh.x), System.Math.Clamp(cc.y, bc.y - bh.y, bc.y + bh.y));
			return (cc - near).magnitude <= circle.Half.x;
		}
	}
}
