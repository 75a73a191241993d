// Stand-in for UnityEngine.Animation (Unity engine, legacy animation): nothing is animated headless.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play(string animation) { return true; }

		public bool Play() { return true; }

		public void Stop() { }
	}
}
