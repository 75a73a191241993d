// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): loads the scenes the host
// registered (StandIn.Player.RegisterScene) at the start of the next frame.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode) { World.QueueLoad(sceneName, mode == LoadSceneMode.Additive, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			World.QueueLoad(sceneName, mode == LoadSceneMode.Additive, op);
			return op;
		}

		public static Scene GetActiveScene() { return new Scene(World.sActiveScene); }
	}
}
