using System;
using System.IO;
using GameServer;
using PlayerHost;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// A fresh game for one test: the server stand-in on a free port, GAME_SERVER and PLAYER_DATA
	/// (a new temporary folder) set for the process, a reset engine world and the Player's scene
	/// table. Dispose stops the server and removes the folder.
	/// </summary>
	public sealed class GameHost : IDisposable
	{
		public ServerHandle Server { get; private set; }
		public string DataDir { get; private set; }

		public GameHost() : this(null, null)
		{
		}

		/// <param name="dataDir">an existing PLAYER_DATA folder to start on (a second start); null for a new one</param>
		/// <param name="serverUrl">where the server listens; null for a free port</param>
		public GameHost(string dataDir, string serverUrl)
		{
			Server = GameServer.Program.Start(serverUrl ?? "http://127.0.0.1:0");
			DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataDir);
			Environment.SetEnvironmentVariable("GAME_SERVER", Server.Url);
			Environment.SetEnvironmentVariable("PLAYER_DATA", DataDir);
			Player.Reset();
			SceneTable.Register();
		}

		/// <summary>Starts the game at its first scene, as the Unity player does.</summary>
		public void Start()
		{
			Player.Start(SceneTable.Names[0]);
		}

		/// <summary>Runs frames until the scene is active, at most maxSeconds of game time.</summary>
		public bool RunUntilScene(string scene, float maxSeconds)
		{
			return Player.RunUntil(() => Player.ActiveScenes.Contains(scene), maxSeconds);
		}

		/// <summary>What is on screen (scenes and visible texts), for assertion messages.</summary>
		public string Show()
		{
			return Player.Show();
		}

		/// <summary>Stops the server; the data folder stays for a second start.</summary>
		public void Stop()
		{
			if (Server != null)
			{
				Player.Reset();
				Server.Stop();
				Server = null;
			}
		}

		public void Dispose()
		{
			Stop();
			try
			{
				Directory.Delete(DataDir, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
