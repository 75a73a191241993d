// Part of the Unity engine stand-in: the settings (environment variables) the stand-ins read.
using System;
using System.IO;

namespace UnityEngine.StandIn
{
	public static class Settings
	{
		public static string Get(string name, string def)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? def : v;
		}

		public static string GameServer { get { return Get("GAME_SERVER", "http://127.0.0.1:5080").TrimEnd('/'); } }

		public static string DataDir
		{
			get
			{
				string dir = Path.GetFullPath(Get("PLAYER_DATA", ".player"));
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		// scheme+host+port replaced by GAME_SERVER's (ws/wss get its ws form); path and query kept
		public static string Redirect(string url)
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u))
				return url;
			string server = GameServer;
			if (u.Scheme == "ws" || u.Scheme == "wss")
				server = server.StartsWith("https:") ? "wss:" + server.Substring(6) : server.StartsWith("http:") ? "ws:" + server.Substring(5) : server;
			else if (u.Scheme != "http" && u.Scheme != "https")
				return url;
			return server + u.PathAndQuery;
		}
	}
}
