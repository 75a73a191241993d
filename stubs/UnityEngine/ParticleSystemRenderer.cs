// Stand-in for UnityEngine.ParticleSystemRenderer (Unity engine): nothing is drawn headless.
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
	}
}
