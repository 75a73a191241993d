using System;
using System.Collections.Generic;
using System.IO;

namespace PlayerHost
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// The scene table: one text file a scene in Scenes/ (the prefab/scene text format), naming only
	/// the root objects each scene holds and the components on them. The Player and the tests both
	/// register it. A scene's repeated objects (a map's stages and levels) are written once between
	/// `#repeat N v` and `#end`: the lines stand N times, with {v} the copy's number (1..N) and {v-1}
	/// one less.
	/// </summary>
	public static class SceneTable
	{
		/// <summary>Every scene the game's code loads, the first one first.</summary>
		public static readonly string[] Names =
		{
			"Splash", "Login", "Main", "LoadingScene_map", "MapSelectScene", "MegaDralelorStage",
			"LoadingScene", "PlayScene", "PlayScene_UI",
		};

		public static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Scenes"); }
		}

		public static void Register()
		{
			foreach (string name in Names)
			{
				string[] lines = File.ReadAllText(Path.Combine(Folder, name + ".txt")).Replace("\r", "").Split('\n');
				Player.RegisterSceneText(name, string.Join("\n", Expand(lines, 0, lines.Length)));
			}
		}

		static List<string> Expand(string[] lines, int from, int to)
		{
			List<string> result = new List<string>();
			for (int i = from; i < to; i++)
			{
				string[] words = lines[i].Trim().Split(' ');
				if (words[0] != "#repeat")
				{
					result.Add(lines[i]);
					continue;
				}
				int end = i + 1;
				for (int depth = 1; depth > 0; end++)
				{
					string w = lines[end].Trim().Split(' ')[0];
					depth += w == "#repeat" ? 1 : w == "#end" ? -1 : 0;
				}
				List<string> body = Expand(lines, i + 1, end - 1);
				for (int n = 1; n <= int.Parse(words[1]); n++)
				{
					foreach (string line in body)
					{
						result.Add(line.Replace("{" + words[2] + "}", n.ToString()).Replace("{" + words[2] + "-1}", (n - 1).ToString()));
					}
				}
				i = end - 1;
			}
			return result;
		}
	}
}
