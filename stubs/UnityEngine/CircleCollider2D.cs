// Stand-in for UnityEngine.CircleCollider2D (Unity engine): a circle.
namespace UnityEngine
{
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool IsCircle { get { return true; } }

		internal override Vector2 Half
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y)), 0f);
			}
		}
	}
}
