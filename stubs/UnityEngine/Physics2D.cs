// Stand-in for UnityEngine.Physics2D (Unity engine): point and ray queries against the enabled 2D
// colliders of active objects, and once a frame the trigger enter/stay/exit messages between
// overlapping colliders where one is a trigger (no Rigidbody2D needed here; colliders on the same
// object don't meet).
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Physics2D
	{
		static List<(Collider2D a, Collider2D b)> sPairs = new List<(Collider2D, Collider2D)>();

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in World.sObjects)
				if (go.Live)
					foreach (Component c in go.mComponents)
						if (c is Collider2D col && col.mEnabled)
							list.Add(col);
			return list;
		}

		// of several, the one with the lowest z (as Unity)
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			foreach (Collider2D c in Colliders())
				if (c.Contains(point) && (best == null || c.transform.position.z < best.transform.position.z))
					best = c;
			return best;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			float len = direction.magnitude;
			for (float d = 0f; d <= 100f; d += 0.05f)
			{
				Vector2 p = len == 0f ? origin : origin + direction * (d / len);
				Collider2D c = OverlapPoint(p);
				if (c != null)
					return new RaycastHit2D { collider = c, point = p };
				if (len == 0f)
					break;
			}
			return default(RaycastHit2D);
		}

		internal static void Simulate()
		{
			List<Collider2D> all = Colliders();
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			foreach (Collider2D t in all)
			{
				if (!t.isTrigger)
					continue;
				foreach (Collider2D o in all)
					if (o.mGameObject != t.mGameObject && (!o.isTrigger || o.mId > t.mId) && t.Overlaps(o))
						now.Add((t, o));
			}
			HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(sPairs);
			HashSet<(Collider2D, Collider2D)> after = new HashSet<(Collider2D, Collider2D)>(now);
			sPairs = now;
			foreach (var p in now)
				Send(p, before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var p in before)
				if (!after.Contains(p))
					Send(p, "OnTriggerExit2D");
		}

		static void Send((Collider2D a, Collider2D b) p, string message)
		{
			if (!p.a.mGameObject.mDestroyed)
				Messages.SendAll(p.a.mGameObject, message, p.b);
			if (!p.b.mGameObject.mDestroyed)
				Messages.SendAll(p.b.mGameObject, message, p.a);
		}

		internal static void Reset() { sPairs.Clear(); }
	}
}
