// Stand-in for UnityEngine.Renderer (Unity engine): the base of the renderers; nothing is drawn headless.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material;
		public int sortingOrder;
		public bool enabled = true;
	}
}
