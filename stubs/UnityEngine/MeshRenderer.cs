// Stand-in for UnityEngine.MeshRenderer (Unity engine): nothing is drawn headless.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
