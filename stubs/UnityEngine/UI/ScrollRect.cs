// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): a UI scroll view; nothing scrolls headless.
namespace UnityEngine.UI
{
	public class ScrollRect : EventSystems.UIBehaviour
	{
	}
}
