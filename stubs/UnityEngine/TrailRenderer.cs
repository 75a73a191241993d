// Stand-in for UnityEngine.TrailRenderer (Unity engine): nothing is drawn headless.
namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
	}
}
