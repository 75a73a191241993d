// Stand-in for UnityEngine.Time (Unity engine): simulated game time, a fixed 1/30 s step per frame
// scaled by timeScale.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return World.sDelta; } }
		public static float smoothDeltaTime { get { return World.sDelta; } }
		public static float time { get { return (float)World.sTime; } }
		public static int frameCount { get { return World.sFrame; } }
		public static float timeScale { get; set; } = 1f;
	}
}
