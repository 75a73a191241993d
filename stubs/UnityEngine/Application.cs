// Stand-in for UnityEngine.Application (Unity engine): an Android player whose folders live under the
// setting PLAYER_DATA; OpenURL and Quit are reported through StandIn.Player.Print ("[OpenURL] url",
// "[Quit]"), and the Player takes "[Quit]" as the quit request.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static string version { get { return StandIn.Settings.Get("APP_VERSION", "1.0"); } }

		public static string dataPath { get { return Folder("data"); } }

		public static string persistentDataPath { get { return Folder("files"); } }

		public static string temporaryCachePath { get { return Folder("cache"); } }

		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static bool runInBackground { get; set; }

		public static SystemLanguage systemLanguage { get { return SystemLanguage.Korean; } }

		public static void OpenURL(string url) { StandIn.Player.Print("[OpenURL] " + url); }

		public static void Quit() { StandIn.Player.Print("[Quit]"); }

		static string Folder(string name)
		{
			string path = Path.Combine(Path.GetFullPath(StandIn.Settings.DataDir), name);
			Directory.CreateDirectory(path);
			return path;
		}
	}
}
