// Stand-in for UnityEngine.UI.Graphic (Unity UI): a drawable UI element; holds its colour, nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}
