using System;
using System.IO;

namespace PlayerHost
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// The scene table: one text file a scene in Scenes/ (the prefab/scene text format), naming only
	/// the root objects each scene holds and the components on them. The Player and the tests both
	/// register it.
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
				Player.RegisterSceneText(name, File.ReadAllText(Path.Combine(Folder, name + ".txt")));
			}
		}
	}
}
