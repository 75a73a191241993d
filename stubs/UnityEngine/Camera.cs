// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera looking down -z; screen
// points map to world points through its position, orthographicSize and viewport rect.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// the first enabled camera on an active object tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.sObjects)
				{
					if (go.tag != "MainCamera" || !go.Live)
						continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.mEnabled)
						return c;
				}
				return null;
			}
		}

		float Scale { get { return 2f * orthographicSize / (rect.height * Screen.height); } }
		float CenterX { get { return (rect.x + rect.width * 0.5f) * Screen.width; } }
		float CenterY { get { return (rect.y + rect.height * 0.5f) * Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - CenterX) * Scale, p.y + (position.y - CenterY) * Scale, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(CenterX + (position.x - p.x) / Scale, CenterY + (position.y - p.y) / Scale, position.z - p.z);
		}
	}
}
