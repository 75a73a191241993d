// Stand-in for UnityEngine.UI.Slider (Unity UI): a value between minValue and maxValue, clamped as in Unity.
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		float mMinValue;
		float mMaxValue = 1f;
		float mValue;

		public RectTransform handleRect;

		public float minValue
		{
			get { return mMinValue; }
			set { mMinValue = value; this.value = mValue; }
		}

		public float maxValue
		{
			get { return mMaxValue; }
			set { mMaxValue = value; this.value = mValue; }
		}

		public float value
		{
			get { return mValue; }
			set
			{
				float v = value;
				if (v > mMaxValue)
					v = mMaxValue;
				if (v < mMinValue)
					v = mMinValue;
				mValue = v;
			}
		}
	}
}
