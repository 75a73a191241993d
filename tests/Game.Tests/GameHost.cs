using System;
using System.Collections.Generic;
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

		/// <summary>What the game prints (Debug.Log, the URLs it opens, its quit) while the host lives.</summary>
		public List<string> Printed { get; } = new List<string>();
		readonly Action<string> print;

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
			NewProcess();
			print = Printed.Add;
			Player.Output += print;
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

		/// <summary>
		/// A new guest as a player makes one: the download confirmed, the terms accepted, guest login,
		/// the nickname checked and confirmed, until the lobby (Main) is up.
		/// </summary>
		public void NewGuestToLobby(string nickName)
		{
			NewPlayerToLobby(nickName, "CLoginMold.OnClickBtn_GuestLogin");
		}

		/// <summary>
		/// The same with the Facebook login of the sign-in stand-in's test user fbUser
		/// ("id:name[;friendId:friendName...]", set as FB_USER).
		/// </summary>
		public void NewFacebookUserToLobby(string fbUser, string nickName)
		{
			Environment.SetEnvironmentVariable("FB_USER", fbUser);
			NewPlayerToLobby(nickName, "CLoginMold.OnClickBtn_facebookLogin");
		}

		void NewPlayerToLobby(string nickName, string loginButton)
		{
			Start();
			Assert(Player.RunUntil(() => Active<CAssetBundlePanel>() != null, 30f), "no download panel");
			Player.Click("CAssetBundlePanel.OnClickBtn_Ok");
			Assert(Player.RunUntil(() => Active<CFirstConfirmMold>() != null, 60f), "no terms");
			Player.Enter("CFirstConfirmMold.mpFirstConfirmToggle", "true");
			Player.Click("CFirstConfirmMold.FirstConfirmChange");
			Player.Click("CFirstConfirmMold.OnClickBtn_Confirm");
			Player.Wait(1f);
			Player.Click("LoginManager.TouchToStart");
			Assert(Player.RunUntil(() => Active<CLoginMold>() != null, 10f), "no login choice");
			Player.Click(loginButton);
			Assert(Player.RunUntil(() => Active<CNameCreateMold>() != null, 10f), "no nickname screen");
			Player.Enter("CNameCreateMold.mpNameInputField", nickName);
			Player.Click("CNameCreateMold.OnClickBtn_Nick");
			Assert(Player.RunUntil(() => Active<CNameCreateSelectPanel>() != null, 10f), "nickname refused");
			Player.Click("CNameCreateMold.OnClickBtn_NameConfirm");
			Assert(RunUntilScene("Main", 30f), "the lobby did not open");
			Player.Wait(2f);
		}

		/// <summary>A returning player (PLAYER_DATA holds the account): it logs in by itself, then start, until the lobby.</summary>
		public void BackToLobby()
		{
			Start();
			Assert(Player.RunUntil(() => Active<CStartButton>() != null, 60f), "no start button");
			Player.Click("LoginManager.TouchToStart");
			Assert(RunUntilScene("Main", 30f), "the lobby did not open");
			Player.Wait(2f);
		}

		/// <summary>
		/// Another player on the same server, as a second phone: a fresh world on its own PLAYER_DATA
		/// folder, name under DataDir (removed with it); null goes back to the first player's folder.
		/// </summary>
		public void SwitchPlayer(string name)
		{
			string dir = name == null ? DataDir : Path.Combine(DataDir, name);
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("PLAYER_DATA", dir);
			NewProcess();
		}

		/// <summary>
		/// What a new process starts with: a reset world, the game's web client with no request in
		/// flight (its own reset) and no Facebook test user (a sign-in stays with its data folder).
		/// </summary>
		static void NewProcess()
		{
			Player.Reset();
			CGameClient.ClientInit();
			Environment.SetEnvironmentVariable("FB_USER", null);
			SceneTable.Register();
		}

		/// <summary>The first active component of that type, or null.</summary>
		public static T Active<T>() where T : UnityEngine.Component
		{
			T found = UnityEngine.Object.FindObjectOfType<T>();
			return found != null && found.gameObject.activeInHierarchy ? found : null;
		}

		static void Assert(bool ok, string what)
		{
			if (!ok)
			{
				throw new InvalidOperationException(what + ":\n" + Player.Show());
			}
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
			Player.Output -= print;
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
