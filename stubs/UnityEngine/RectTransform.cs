// Stand-in for UnityEngine.RectTransform (Unity engine): every GameObject's transform here. Anchors
// are taken as centred, so anchoredPosition is the local x,y and the rect is centred on the pivot.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal Vector2 mSizeDelta = new Vector2(100f, 100f);

		internal RectTransform() { }

		public Vector2 sizeDelta { get { return mSizeDelta; } set { mSizeDelta = value; } }

		public Vector2 anchoredPosition
		{
			get { return new Vector2(mLocalPosition.x, mLocalPosition.y); }
			set { mLocalPosition = new Vector3(value.x, value.y, mLocalPosition.z); }
		}

		public Rect rect { get { return new Rect(-mSizeDelta.x * 0.5f, -mSizeDelta.y * 0.5f, mSizeDelta.x, mSizeDelta.y); } }

		public Vector2 offsetMin
		{
			get { return anchoredPosition - mSizeDelta * 0.5f; }
			set { Vector2 max = offsetMax; Set(value, max); }
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + mSizeDelta * 0.5f; }
			set { Vector2 min = offsetMin; Set(min, value); }
		}

		void Set(Vector2 min, Vector2 max)
		{
			mSizeDelta = max - min;
			anchoredPosition = (min + max) * 0.5f;
		}
	}
}
