// Stand-in for UnityEngine.UI.Selectable (Unity UI): the base of clickable UI controls.
namespace UnityEngine.UI
{
	public class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
	}
}
