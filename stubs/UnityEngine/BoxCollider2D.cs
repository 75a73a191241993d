// Stand-in for UnityEngine.BoxCollider2D (Unity engine): an axis-aligned box.
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 Half
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(System.Math.Abs(size.x * s.x) * 0.5f, System.Math.Abs(size.y * s.y) * 0.5f);
			}
		}
	}
}
