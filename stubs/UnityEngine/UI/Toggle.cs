// Stand-in for UnityEngine.UI.Toggle (Unity UI): an on/off control; turning one on turns the others of
// its group off, as in Unity.
namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		bool mIsOn;

		public ToggleGroup group;

		public bool isOn
		{
			get { return mIsOn; }
			set
			{
				mIsOn = value;
				if (value && group != null && isActiveAndEnabled)
					group.NotifyToggleOn(this);
			}
		}

		internal void SetOff() { mIsOn = false; }
	}
}
