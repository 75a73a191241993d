// Stand-in for UnityEngine.UI.ToggleGroup (Unity UI): the group of the active toggles whose `group`
// names it.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
	public class ToggleGroup : EventSystems.UIBehaviour
	{
		public bool allowSwitchOff;

		List<Toggle> Toggles()
		{
			var list = new List<Toggle>();
			foreach (GameObject go in World.sObjects)
			{
				if (go.mDestroyed)
					continue;
				foreach (Component c in go.mComponents)
				{
					Toggle t = c as Toggle;
					if (t != null && t.group == this && t.isActiveAndEnabled)
						list.Add(t);
				}
			}
			return list;
		}

		/// <summary>
		/// Unity turns the other toggles off through isOn and fires their value-changed events.
		/// Here they go off silently through SetOff.
		/// </summary>
		internal void NotifyToggleOn(Toggle on)
		{
			foreach (Toggle t in Toggles())
			{
				if (t != on)
					t.SetOff();
			}
		}

		public bool AnyTogglesOn()
		{
			foreach (Toggle t in Toggles())
			{
				if (t.isOn)
					return true;
			}
			return false;
		}

		public void SetAllTogglesOff()
		{
			foreach (Toggle t in Toggles())
				t.SetOff();
		}
	}
}
