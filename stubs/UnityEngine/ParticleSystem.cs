// Stand-in for UnityEngine.ParticleSystem (Unity engine): no particles headless; a system is never
// alive, so code waiting for it to end goes on.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get { return false; } }

		public void Play() { }

		public void Play(bool withChildren) { }

		public void Stop() { }

		public void Stop(bool withChildren) { }

		public void Clear(bool withChildren) { }

		public bool IsAlive(bool withChildren) { return false; }
	}
}
