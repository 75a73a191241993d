using GameServer;
using UnityEngine;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// The event stage (score and time attack) and the mega stage. The event stage's board
	/// is played by touches; the mega stage's game ends through the game's own end-of-game entry
	/// (Timer.Win) with the score play left in CGamePlayerMgr.
	/// </summary>
	public class EventStageJobTests
	{
		static bool Shows(string text, float seconds = 10f)
		{
			return Player.RunUntil(() => Player.VisibleTexts().Contains(text), seconds);
		}

		static Member Me(GameHost host, string nick)
		{
			lock (host.Server.World.Lock)
			{
				return host.Server.World.ByNick(nick);
			}
		}

		/// <summary>Ends the game in the PlayScene as a won game with that score.</summary>
		static void WinWith(GameHost host, float score)
		{
			Assert.True(host.RunUntilScene("PlayScene", 30f), host.Show());
			Assert.True(Player.RunUntil(() => GameHost.Active<Timer>() != null && GameController.action != null, 10f), host.Show());
			Player.Wait(1f);
			CGamePlayerMgr.GetInst().mGameScore = score;
			Player.Click("Timer.Win");
		}

		/// <summary>The board played by touches until the game is over.</summary>
		static void PlayByTouches(GameHost host)
		{
			Assert.True(host.RunUntilScene("PlayScene", 30f), host.Show());
			Assert.True(Player.RunUntil(() => GameController.action != null && GameController.action.GameState == (int)GAMESTATE.GAMING, 20f), host.Show());
			for (int i = 0; i < 200 && GameController.action.GameState == (int)GAMESTATE.GAMING; i++)
			{
				if (!StageJobTests.PlayOneMove())
					Player.Wait(0.5f);
			}
		}

		/// <summary>From the lobby to the event stage's popup on the map (GameStart(1) opens it by itself).</summary>
		static void ToEventMap(GameHost host)
		{
			Player.Click("MainManager.GameStart", "1");
			Assert.True(host.RunUntilScene("MapSelectScene", 30f), host.Show());
			Assert.True(Player.RunUntil(() => GameHost.Active<CMapEventMapInfoMold>() != null
				&& GameHost.Active<CMapEventMapInfoMold>().mpSelectStagePanel.activeInHierarchy, 10f), host.Show());
		}

		[Fact]
		public void EventStageScoreIsSavedAndRankedInTheLobby()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				lock (host.Server.World.Lock)
				{
					Me(host, "Alice").Phone = "01012345678";
				}
				// the lobby's event ranking: dates and an empty list, my row without a score
				Player.Click("CEventStageMold.OnClickbtn_EventRang");
				CEventRankMold rank = MainManager.main.mpEventStageMold.mpEventRankMold;
				Assert.True(Player.RunUntil(() => rank.gameObject.activeInHierarchy && rank.mTimeText.text.Contains("월"), 10f), host.Show());
				Assert.True(Player.RunUntil(() => rank.mMyRank.mpNoscore.gameObject.activeSelf, 5f), host.Show());

				ToEventMap(host);
				Player.Click("CMapEventMapInfoMold.OnclickBtn_ScoreStageBtn");
				Assert.True(Player.RunUntil(() => GameHost.Active<CMapEventMapInfoMold>().mpStartButton.activeInHierarchy, 5f), host.Show());
				Player.Click("CEventMapInfo.EventGameStart");
				PlayByTouches(host);
				Assert.True(Player.RunUntil(() => GameHost.Active<WinEventUI>() != null, 30f), host.Show());
				int score = (int)CGamePlayerMgr.GetInst().mGameScore;
				Assert.True(score > 0, host.Show());
				Assert.True(Player.RunUntil(() => Me(host, "Alice").EventScore == score, 10f), score + " " + host.Show());
				// the board is stopped behind the result; its button goes back to the event map
				for (int i = 0; i < 3; i++)
					StageJobTests.PlayOneMove();
				Assert.Equal(score, (int)CGamePlayerMgr.GetInst().mGameScore);
				Player.Click("WinEventUI.Fadeout", "0");
				Assert.True(host.RunUntilScene("MapSelectScene", 15f), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<CMapEventMapInfoMold>() != null, 10f), host.Show());

				// a second start: the lobby's ranking lists the score
				host.SwitchPlayer(null);
				host.BackToLobby();
				Player.Click("CEventStageMold.OnClickbtn_EventRang");
				Assert.True(Shows(score + " 점"), host.Show());
				Assert.Contains("Alice", Player.VisibleTexts());
			}
		}

		[Fact]
		public void EventStageWithoutDetailsAsksForThemFirst()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Bora");
				ToEventMap(host);
				Player.Click("CMapEventMapInfoMold.OnclickBtn_TimeStageBtn");
				Player.Click("CEventMapInfo.EventGameStart");
				Assert.True(Shows("이벤트 참여 정보를 먼저 등록해 주세요."), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventData>() != null, 5f), host.Show());
				Assert.Contains("MapSelectScene", Player.ActiveScenes);

				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				Player.Enter("CEventData.inputPhone", "010-2222-3333");
				Player.Enter("CEventData.inputEmail", "bora@mail.com");
				Player.Enter("CEventData.mpToggle", "true");
				Player.Click("CEventData.ChkEventToggle");
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventData>() == null, 10f), host.Show());
				Assert.Equal("01022223333", Me(host, "Bora").Phone);
				Player.Click("CEventMapInfo.EventGameStart");
				Assert.True(host.RunUntilScene("PlayScene", 30f), host.Show());
				Assert.Equal(1, PlayerPrefs.GetInt("eventstagemode", 0));
			}
		}

		/// <summary>
		/// A new guest holding nine of the robot's ten pieces wins the last one on level 1: the
		/// collection's panels open the mega stage (megastageopen, shown in the lobby); after a
		/// restart the login keeps it open (isMegaDralelor); from the lobby to its planets.
		/// </summary>
		static void ToMegaStage(GameHost host, string nick)
		{
			host.NewGuestToLobby(nick);
			Player.Click("MainManager.EnterDralelorStage");
			Player.Wait(1f);
			Assert.True(MainManager.main.mpMegaDralelorStageLockPanel.activeSelf, host.Show());
			Assert.Contains("Main", Player.ActiveScenes);
			Player.Click("MainManager.MegaStageLockPanel_Close");

			lock (host.Server.World.Lock)
			{
				for (int id = 4038; id <= 4046; id++)
					Me(host, nick).Collect.Add(id);
			}
			Player.Click("MainManager.GameStart", "0");
			Assert.True(host.RunUntilScene("MapSelectScene", 30f), host.Show());
			Player.Click("CStageObject.OnClickBtn_StartPopup");
			Player.Click("CMapInfoPopUpMold.OnClickBtn_GameStart");
			PlayByTouches(host);
			CCollectGetMold got = null;
			Assert.True(Player.RunUntil(() => (got = GameHost.Active<CCollectGetMold>()) != null
				&& got.mpGetCollectItemMold.GetComponent<UnityEngine.UI.Button>().interactable, 30f), host.Show());
			Assert.Equal(4037, got.getItemType);
			Player.Click("CCollectGetMold.OnClickBtn_mpGetCollectOn");
			Assert.True(Player.RunUntil(() => got.mpAllCollectPanel.GetComponent<UnityEngine.UI.Button>().interactable, 5f), host.Show());
			Player.Click("CCollectGetMold.OnClickBtn_mpAllCollectOn");
			Assert.True(got.mpMegaStageOpenPanel.activeSelf);
			Player.Click("WinUI.Fadeout", "0");
			Assert.True(host.RunUntilScene("MapSelectScene", 30f), host.Show());
			Player.Click("CMapMoveMold.OnClickBtn_Home");
			Assert.True(host.RunUntilScene("Main", 30f), host.Show());
			Assert.True(MainManager.main.mpMegaDralelorStageOpenPanel.activeSelf, host.Show());
			Player.Click("MainManager.CloseMegaDralelorStagePanel");

			host.SwitchPlayer(null);
			host.BackToLobby();
			Assert.Equal(1, CGamePlayerMgr.GetInst().mLoginAns.result.info.isMegaDralelor);
			Player.Click("MainManager.EnterDralelorStage");
			Assert.True(host.RunUntilScene("MegaDralelorStage", 30f), host.Show());
			Assert.True(Shows("1행성 1등 상품"), host.Show());
			Player.Wait(1f);
		}

		[Fact]
		public void MegaStageIsWonAndItsMasterShown()
		{
			using (GameHost host = new GameHost())
			{
				ToMegaStage(host, "Mina");
				Player.Click("PFMegaRankItem.Click_OpenMegaStageInfo");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPlanetStagePanel>() != null, 5f), host.Show());
				Assert.True(Shows("순위없음"), host.Show());
				Player.Click("CPlanetStagePanel.OnGameStartMegaReq");
				Assert.True(host.RunUntilScene("PlayScene", 30f), host.Show());
				Assert.True(Player.RunUntil(() => GameController.action != null && GameController.action.GameState == (int)GAMESTATE.GAMING, 20f), host.Show());
				Assert.Equal(2, CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList.Length);
				Assert.Equal(0, GameController.action.missionType);
				// the first area's escape gauge filled by touches opens the planet's second area: the
				// obstacles left on the board
				for (int i = 0; i < 80 && GameController.action.stageStep == 0; i++)
				{
					if (!StageJobTests.PlayOneMove())
						Player.Wait(0.5f);
				}
				Assert.Equal(1, GameController.action.stageStep);
				Assert.Equal(1, GameController.action.missionType);
				Assert.True(GameController.action.CellNotEmpty > 0);
				Assert.Equal((int)GAMESTATE.GAMING, GameController.action.GameState);
				WinWith(host, 5000f);
				Assert.True(Player.RunUntil(() => GameHost.Active<CMegaWinPanel>() != null, 10f), host.Show());
				Assert.True(Shows("5000 점"), host.Show());
				lock (host.Server.World.Lock)
				{
					Assert.Equal(5000, Me(host, "Mina").MegaScores[1]);
				}

				// again on the same planet (it opens by itself), below the record: the title is kept
				Player.Click("MegaStageResultManager.Click_ReStart");
				Assert.True(host.RunUntilScene("MegaDralelorStage", 30f), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<CPlanetStagePanel>() != null, 5f), host.Show());
				Player.Wait(1f);
				Player.Click("CPlanetStagePanel.OnGameStartMegaReq");
				WinWith(host, 3000f);
				Assert.True(Player.RunUntil(() => GameHost.Active<CMegaWinKeepPanel>() != null, 10f), host.Show());
				Assert.True(Shows("3000 점") && Shows("5000 점"), host.Show());

				Player.Click("MegaStageResultManager.Click_Home");
				Assert.True(host.RunUntilScene("MegaDralelorStage", 30f), host.Show());
				Assert.True(Shows("Mina") && Shows("5000"), host.Show());
				Player.Click("CMegaDralelorStageManager.OnClickBtn_Home");
				Assert.True(host.RunUntilScene("Main", 30f), host.Show());
			}
		}

		[Fact]
		public void AnotherPlanetNeedsTheFirstOneGivenUp()
		{
			using (GameHost host = new GameHost())
			{
				ToMegaStage(host, "Nari");
				lock (host.Server.World.Lock)
				{
					Me(host, "Nari").MegaScores[1] = 700;
				}
				CMegaDralelorStageManager.megaStageManager.mpCPlanetAreaItem[1].Btn_PlanetStage();	// the second planet
				Assert.True(Player.RunUntil(() => GameHost.Active<CPlanetStagePanel>() != null, 5f), host.Show());
				Player.Wait(1f);
				Player.Click("CPlanetStagePanel.OnGameStartMegaReq");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPlanetStagePanel>().scoreGiveUpPanel.activeSelf, 5f), host.Show());
				Assert.Contains("MegaDralelorStage", Player.ActiveScenes);

				Player.Click("CPlanetStagePanel.Button_GiveUpAndStart");
				Assert.True(host.RunUntilScene("PlayScene", 30f), host.Show());
				lock (host.Server.World.Lock)
				{
					Assert.Empty(Me(host, "Nari").MegaScores);
					Assert.Equal(2, Me(host, "Nari").MegaArea);
				}
			}
		}
	}
}
