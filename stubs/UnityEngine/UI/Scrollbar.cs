// Stand-in for UnityEngine.UI.Scrollbar (Unity UI): a UI scroll bar.
namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		float mValue;

		public float value
		{
			get { return mValue; }
			set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}
	}
}
