using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// Battles (rank battle against the bot, with a player online, with a friend, rooms).
	/// A battle between two players needs two game worlds and the engine stand-in is one world a
	/// process: the test plays Alice and starts the Player program as Bob's phone, on the same server.
	/// </summary>
	public class BattleJobTests
	{
		/// <summary>The Player program as a second phone: one action a line on its input, as a user types them.</summary>
		sealed class OtherPhone : IDisposable
		{
			readonly Process mProcess;
			readonly StringBuilder mOut = new StringBuilder();
			int mShows, mShown;
			bool mOff;

			public OtherPhone(GameHost host, string name)
			{
				string dir = Path.Combine(host.DataDir, name);
				Directory.CreateDirectory(dir);
				// the Player beside the tests, on their runtime settings and dependency list (which carry the socket client's)
				ProcessStartInfo info = new ProcessStartInfo("dotnet", "exec --runtimeconfig Game.Tests.runtimeconfig.json --depsfile Game.Tests.deps.json Player.dll")
				{
					WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true,
					RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
				};
				info.Environment["GAME_SERVER"] = host.Server.Url;
				info.Environment["PLAYER_DATA"] = dir;
				mProcess = Process.Start(info);
				mProcess.OutputDataReceived += (o, e) =>
				{
					lock (mOut)
					{
						if (e.Data == null || e.Data.StartsWith("{"))
							return;
						mOut.AppendLine(e.Data);
						if (e.Data.StartsWith("scenes:"))
							mShown++;
					}
				};
				mProcess.BeginOutputReadLine();
				mProcess.BeginErrorReadLine();
			}

			/// <summary>Types the lines, then waits until the program has done them (its "show" printed).</summary>
			public void Do(params string[] lines)
			{
				foreach (string line in lines)
					mProcess.StandardInput.WriteLine(line);
				mProcess.StandardInput.WriteLine("show");
				mShows++;
				Stopwatch watch = Stopwatch.StartNew();
				while (Shown() < mShows && watch.Elapsed.TotalSeconds < 120 && !mProcess.HasExited)
					System.Threading.Thread.Sleep(5);
			}

			int Shown()
			{
				lock (mOut) { return mShown; }
			}

			public string Output { get { lock (mOut) { return mOut.ToString(); } } }

			public void NewGuest(string nick)
			{
				Do("wait 3", "click CAssetBundlePanel.OnClickBtn_Ok", "wait 20", "toggle CFirstConfirmMold.mpFirstConfirmToggle true",
					"click CFirstConfirmMold.FirstConfirmChange", "click CFirstConfirmMold.OnClickBtn_Confirm", "wait 1",
					"click LoginManager.TouchToStart", "wait 2", "click CLoginMold.OnClickBtn_GuestLogin", "wait 2",
					"type CNameCreateMold.mpNameInputField " + nick, "click CNameCreateMold.OnClickBtn_Nick", "wait 2",
					"click CNameCreateMold.OnClickBtn_NameConfirm", "wait 10");
			}

			/// <summary>The phone is switched off (its sockets drop).</summary>
			public void Dispose()
			{
				if (mOff)
					return;
				mOff = true;
				if (!mProcess.HasExited)
				{
					mProcess.Kill();
					mProcess.WaitForExit(5000);
				}
				mProcess.Dispose();
			}
		}

		/// <summary>Alice's frames and Bob's, in turns, until the condition holds for Alice.</summary>
		static bool BothRunUntil(OtherPhone bob, Func<bool> cond, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds; t += 1f)
			{
				if (Player.RunUntil(cond, 1f))
					return true;
				bob.Do("wait 1");
			}
			return cond();
		}

		/// <summary>Bob has an account but is not in the lobby; Alice is, in the lobby.</summary>
		static GameHost AliceWithBobOffline()
		{
			GameHost host = new GameHost();
			host.SwitchPlayer("bob");
			host.NewGuestToLobby("Bob");
			host.SwitchPlayer(null);
			host.NewGuestToLobby("Alice");
			return host;
		}

		static void OpenRankBattleList()
		{
			Player.Click("MainManager.OnClickMenu_BattleField");
			Player.Click("CMultiBattleFieldMold.OnClickBtn_RankingBattleMode");
			Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("Bob"), 10f), Player.Show());
		}

		[Fact]
		public void RankBattleAgainstTheBotIsSavedAndTheBattlePanelOpensAgain()
		{
			using (GameHost host = AliceWithBobOffline())
			{
				OpenRankBattleList();
				Player.Click("CMultiRankBattleListPanel.OnTab_ObstacleRank");
				Player.Wait(1f);
				Player.Click("CMultiRankBattleListPanel.OnClick_GameStart");
				Assert.True(host.RunUntilScene("PlayScene", 30f), host.Show());
				Assert.Equal(4, CGamePlayerMgr.GetInst().mLoginAns.result.info.hp);
				Assert.Equal((int)GameController.BattleGameMode.RANKBOT, CGamePlayerMgr.GetInst().BattleGameMode);
				// the mission popup, then "ready, go" starts play
				Assert.True(Player.RunUntil(() => GameController.action != null && GameController.action.GameState == 0, 20f), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<RankAndTeamStatus>() != null && RankBattleAi.battleBot != null, 5f), host.Show());

				// Alice makes no move: the bot's hits and the clock decide, and the save tells the result.
				Assert.True(Player.RunUntil(() => GameHost.Active<RankBattleResultUI>() != null
					&& Player.VisibleTexts().Any(t => t.EndsWith("점")), 150f), host.Show());
				int my = (int)GameController.action.myCharHp.value, other = (int)GameController.action.enemyCharHp.value;
				int change = my > other ? 20 : my < other ? -20 : 0;
				Assert.Contains((1000 + change) + "점", Player.VisibleTexts());
				Assert.Equal(1000 + change, host.Server.World.ByNick("Alice").NetScore);

				Player.Click("RankBattleResultUI.goHome");
				Assert.True(host.RunUntilScene("Main", 30f), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<CMultiBattleFieldMold>() != null, 5f), host.Show());
			}
		}

		[Fact]
		public void WithoutHeartsTheRankBattleDoesNotStart()
		{
			using (GameHost host = AliceWithBobOffline())
			{
				GameServer.Member alice = host.Server.World.ByNick("Alice");
				alice.Hp = 0;
				alice.HpSince = host.Server.World.Now;
				OpenRankBattleList();
				Player.Click("CMultiRankBattleListPanel.OnClick_GameStart");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("하트가 부족합니다."), 10f), host.Show());
				Player.Wait(15f);
				Assert.Contains("Main", Player.ActiveScenes);
				Assert.Null(GameHost.Active<CInvitorNoticePanel>());
			}
		}

		/// <summary>Alice (this world) and Bob (the other phone), both new, both in the lobby.</summary>
		static OtherPhone BobOnline(GameHost host)
		{
			OtherPhone bob = new OtherPhone(host, "bob");
			bob.NewGuest("Bob");
			host.NewGuestToLobby("Alice");
			bob.Do("wait 1");
			return bob;
		}

		static void SearchFriend(OtherPhone bob, string nick)
		{
			Player.Click("MainManager.OnClickMenu_BattleField");
			Player.Click("CMultiBattleFieldMold.OnClickBtn_FriendBattleMode");
			Player.Wait(1f);
			Player.Enter("mpFriendFindPanel.mpFriendNameField", nick);
			Player.Click("mpFriendFindPanel.OnClick_Search");
		}

		[Fact]
		public void FriendBattleWithAWagerIsWonWhenTheFriendLeaves()
		{
			using (GameHost host = new GameHost())
			using (OtherPhone bob = BobOnline(host))
			{
				// 30 of Alice's 50 gems go on a character: the 30-gem stake is then beyond her
				Player.Click("MainManager.OnClickBtn_CharMold");
				Player.Click("CCharItem#2.OnClickBtn_Select");	// 1003, 30 gems
				Player.Click("CCharBuy.OnClickBtn_Buy");
				Player.Click("CCharBuyMold.OnClickBtn_CharBuy");
				Assert.True(BothRunUntil(bob, () => CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint == 20, 10f), host.Show());
				SearchFriend(bob, "Bob");
				mpFriendFindPanel find = GameHost.Active<mpFriendFindPanel>();
				Assert.True(find.mpBetItems[3].GetComponent<UnityEngine.UI.Toggle>().interactable);
				Assert.False(find.mpBetItems[4].GetComponent<UnityEngine.UI.Toggle>().interactable);
				// Bob's phone answers the lobby ping; then the invite button replaces the search button
				Assert.True(BothRunUntil(bob, () => find.mpInviteBtn.gameObject.activeSelf, 10f), host.Show());

				// the second stake (a toggle in the stake group, whose listener keeps the item for the room)
				CBetingItem stake = find.mpBetItems[1];
				stake.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
				stake.OnClick_Toggle();
				int amount = int.Parse(stake.info_itemAmount);
				GameServer.World world = host.Server.World;
				int aliceCoin = world.ByNick("Alice").Coin, bobCoin = world.ByNick("Bob").Coin;
				Player.Click("mpFriendFindPanel.OnClick_Invite");
				Player.Wait(2f);
				bob.Do("wait 2");
				Assert.Contains("'Alice' 님의", bob.Output);
				bob.Do("click CBattleInvitedMold.OnClick_AcceptInvite", "wait 1");

				Assert.True(BothRunUntil(bob, () => GameController.action != null && GameController.action.GameState == 0, 50f), host.Show());
				Assert.Equal("Bob", CGamePlayerMgr.GetInst().mLoginAns.result.info.enemyNickname);
				bob.Do("wait 2");
				Player.Wait(2f);

				// Bob's phone goes off in the middle of the game: Alice wins the stake, Bob loses it
				bob.Dispose();
				Assert.True(Player.RunUntil(() => GameHost.Active<NetBattleResultUI>() != null, 20f), host.Show());
				Player.Wait(0.5f);
				Assert.Equal(1, CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.win);
				Assert.Equal(aliceCoin + amount, CGamePlayerMgr.GetInst().mLoginAns.result.info.coin);
				Assert.Equal(bobCoin - amount, world.ByNick("Bob").Coin);

				Player.Click("NetBattleResultUI.goHome");
				Assert.True(host.RunUntilScene("Main", 30f), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<CMultiBattleFieldMold>() != null, 5f), host.Show());
			}
		}

		/// <summary>Alice starts a rank battle while Bob is in the lobby: the room is made and Bob is invited.</summary>
		static void RankBattleInvitesBob(GameHost host, OtherPhone bob)
		{
			Player.Click("MainManager.OnClickMenu_BattleField");
			Player.Click("CMultiBattleFieldMold.OnClickBtn_RankingBattleMode");
			Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("Bob"), 10f), host.Show());
			Player.Click("CMultiRankBattleListPanel.OnClick_GameStart");
			Assert.True(BothRunUntil(bob, () => NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.roomCreate_room != null
				&& CGamePlayerMgr.GetInst().mRank_RealTime == 1, 15f), host.Show());
			bob.Do("wait 1");
			Assert.Contains("'Alice' 님이", bob.Output);
		}

		/// <summary>Taps pieces on Alice's board, as a finger does (a tap pops the piece's group).</summary>
		static int sTaps;

		static void TapPieces(int count)
		{
			for (int k = 0; k < count; k++)
			{
				JewelObj[] pieces = GameController.action.jewels.GetComponentsInChildren<JewelObj>();
				UnityEngine.Vector3 s = UnityEngine.Camera.main.WorldToScreenPoint(pieces[(sTaps++ * 7) % pieces.Length].transform.position);
				Player.Touch(s.x, s.y);
				Player.Step(2);
				Player.Release();
				Player.Wait(1.5f);
			}
		}

		[Fact]
		public void NetworkRankBattleTradesAttacksAndIsWonWhenTheOtherLeaves()
		{
			using (GameHost host = new GameHost())
			using (OtherPhone bob = BobOnline(host))
			{
				RankBattleInvitesBob(host, bob);
				bob.Do("click CRankBattleInvite.OnClick_AcceptInvite", "wait 1");
				Assert.True(BothRunUntil(bob, () => GameController.action != null && GameController.action.GameState == 0, 50f), host.Show());
				Assert.Equal((int)GameController.BattleGameMode.RANKNET, CGamePlayerMgr.GetInst().BattleGameMode);
				bob.Do("wait 2");
				GameController game = GameController.action;
				float full = game.myCharHp.maxValue;

				// both tap pieces: each pop is an attack the room passes to the other side (gameSync)
				for (int k = 0; k < 10 && game.enemyCharHp.value >= full; k++)
					TapPieces(1);
				Assert.True(game.enemyCharHp.value < full, "Alice's attacks");
				for (int k = 0; k < 32 && !Player.RunUntil(() => game.myCharHp.value < full, 0.5f); k++)
					bob.Do("touch " + (-88 + 128 * (k % 8)) + " " + (192 + 128 * ((k * 3 + k / 8) % 8)), "wait 0.1", "release", "wait 1.5");
				Assert.True(game.myCharHp.value < full, "Bob's attacks");

				// Bob's phone goes off: the room ends the game, and Bob, who left, lost it
				bob.Dispose();
				Assert.True(Player.RunUntil(() => GameHost.Active<RankBattleResultUI>() != null, 20f), host.Show());
				Player.Wait(0.5f);
				Assert.Equal(1, CGamePlayerMgr.GetInst().mNetWorkBattleGameSave.win);
				Assert.Contains("1020점", Player.VisibleTexts());
				Assert.Contains("+20", Player.VisibleTexts());
				Assert.Equal(1020, host.Server.World.ByNick("Alice").NetScore);
				Assert.Equal(980, host.Server.World.ByNick("Bob").NetScore);
			}
		}

		[Fact]
		public void ARejectedRankInviteSendsTheInviterToTheBotBattle()
		{
			using (GameHost host = new GameHost())
			using (OtherPhone bob = BobOnline(host))
			{
				RankBattleInvitesBob(host, bob);
				bob.Do("click CRankBattleInvite.OnClick_RejectInvite", "wait 1");
				Assert.True(BothRunUntil(bob, () => Player.ActiveScenes.Contains("PlayScene"), 30f), host.Show());
				Assert.Equal((int)GameController.BattleGameMode.RANKBOT, CGamePlayerMgr.GetInst().BattleGameMode);
				Assert.Equal(4, CGamePlayerMgr.GetInst().mLoginAns.result.info.hp);
			}
		}

		[Fact]
		public void AFriendWhoTurnedInvitesOffCannotBeChallenged()
		{
			using (GameHost host = new GameHost())
			using (OtherPhone bob = BobOnline(host))
			{
				bob.Do("click MainManager.OnClickBtn_Rate", "wait 1", "click CGameInfo.OnClickBtn_Invite", "wait 1");
				Assert.Equal(1, host.Server.World.ByNick("Bob").IsOffline);
				SearchFriend(bob, "Bob");
				Assert.True(BothRunUntil(bob, () => Player.VisibleTexts().Contains("상대가 접속중이지 않습니다."), 10f), host.Show());
				Assert.False(GameHost.Active<mpFriendFindPanel>().mpInviteBtn.gameObject.activeSelf);
			}
		}

		[Fact]
		public void ABattleRoomIsMadeAndListedAndItsPanelsOpen()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickMenu_BattleField");
				Player.Click("CMultiBattleFieldMold.OnClick_Open_RoomCreatePanel");
				Player.Wait(1f);
				Player.Click("CMultiBattleRoomCreatePanel.Toggle_RoomType", "vs1");
				Player.Click("CMultiBattleRoomCreatePanel.Toggle_MissionType", "escape");
				Player.Click("CMultiBattleRoomCreatePanel.Toggle_BetingItem", "1");
				Player.Click("CMultiBattleRoomCreatePanel.CreateRoom");
				Player.Click("CMultiBattleFieldMold.OnClick_RoomCreate");
				Assert.NotNull(GameHost.Active<CMultiBattleRoomPanel>());
				Assert.True(GameHost.Active<CbattleRoomMold>().isHost);

				// the room list (the lobby socket's battleRoomList) shows the room, waiting for one more
				Player.Click("CMultiBattleFieldMold.OnClick_Open_FriendBattle");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("대기중\n1/2"), 5f), host.Show());
				Assert.Contains("[1vs1]", Player.VisibleTexts());
				Assert.Contains("Alice", Player.VisibleTexts());
				Player.Click("PFBattleRoomItem.OnClick_EnterRoom");
				Assert.False(GameHost.Active<CbattleRoomMold>().isHost);

				// the invite panel's tabs: a made-up friends list, and the ranking from ranking.my
				CMultiBattleInviteListPanel invite = MainManager.main.mpMultiBattleFieldMold.mpInvitePanel;
				Player.Click("CMultiBattleInviteListPanel.OnClick_FriendList");
				Player.Step(1);
				Assert.Equal(invite.mpContentFriends.transform.childCount + "/30", invite.friendCountText.text);
				Player.Click("CMultiBattleInviteListPanel.OnClick_RankList");
				Assert.True(Player.RunUntil(() => invite.mpContentRank.GetComponentInChildren<CInviteRankUSer>(true) != null, 5f), host.Show());
			}
		}
	}
}
