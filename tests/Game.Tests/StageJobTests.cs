using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>Issue 12: the stage map, starting and playing a stage, its result and the continue offer.</summary>
	public class StageJobTests
	{
		static Member Me(GameHost host, string nick)
		{
			lock (host.Server.World.Lock)
			{
				return host.Server.World.Members.Values.First(m => m.NickName == nick);
			}
		}

		static bool Shows(string text)
		{
			return Player.VisibleTexts().Contains(text);
		}

		/// <summary>The lobby's stage button, until the map is up.</summary>
		static void ToMap(GameHost host)
		{
			Player.Click("MainManager.GameStart", "0");
			Assert.True(host.RunUntilScene("MapSelectScene", 15f), host.Show());
			Player.Step(2);
		}

		/// <summary>The first level's start from the map, until the board's clock runs.</summary>
		static void StartFirstLevel(GameHost host)
		{
			ToMap(host);
			Player.Click("CStageObject.OnClickBtn_StartPopup");
			Player.Click("CMapInfoPopUpMold.OnClickBtn_GameStart");
			Assert.True(host.RunUntilScene("PlayScene", 20f), host.Show());
			Assert.True(Player.RunUntil(() => GameController.action.GameState == (int)GAMESTATE.GAMING, 20f), host.Show());
		}

		/// <summary>
		/// Job 4: when the time runs out the continue panel offers 10 more seconds; for gems the
		/// server takes them and the clock gets 10 seconds; when they run out too there is no second
		/// offer: the stage is lost and LoseUI saves it.
		/// </summary>
		[Fact]
		public void TheContinueForGemsGivesTenSecondsThenTheStageIsLost()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Pia");
				StartFirstLevel(host);
				Assert.True(Player.RunUntil(() => GameHost.Active<ContinueUI>() != null, 120f), host.Show());
				Assert.True(Shows("제한시간 10초 추가") && Shows("50"), host.Show());
				Player.Click("Timer.ContinueCash");
				Assert.True(Player.RunUntil(() => GameHost.Active<ContinueUI>() == null, 5f), host.Show());
				Assert.Equal(40, Me(host, "Pia").CashPoint);
				Assert.InRange(Timer.timer.GameTime, 8f, 10f);
				Assert.True(Player.RunUntil(() => GameHost.Active<LoseUI>() != null, 15f), host.Show());
				Assert.Null(GameHost.Active<ContinueUI>());
				Assert.True(Player.RunUntil(() => PlayerPrefs.GetString("SaveData") == "", 5f), host.Show());
			}
		}

		/// <summary>
		/// An ad that is skipped gives nothing (the offer stays); the ad stand-in's finished ad
		/// would continue (Timer.Ads_Continue); declining loses the stage.
		/// </summary>
		[Fact]
		public void ASkippedAdKeepsTheOfferAndDecliningLoses()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Quin");
				StartFirstLevel(host);
				Assert.True(Player.RunUntil(() => GameHost.Active<ContinueUI>() != null, 120f), host.Show());
				Environment.SetEnvironmentVariable("ADS_RESULT", "Skipped");
				try
				{
					Player.Click("UnityAdsManager.Continue_ShowAds");
				}
				finally
				{
					Environment.SetEnvironmentVariable("ADS_RESULT", null);
				}
				Player.Wait(1f);
				Assert.NotNull(GameHost.Active<ContinueUI>());
				Assert.Equal(0f, Timer.timer.GameTime);
				Player.Click("Timer.ContinueNo");
				Assert.True(Player.RunUntil(() => GameHost.Active<LoseUI>() != null, 5f), host.Show());
				Assert.Null(GameHost.Active<ContinueUI>());
			}
		}

		/// <summary>
		/// Job 1: the map shows the first stage's ten levels, the first open and the rest locked; a
		/// locked level ignores the touch, an open one opens its popup (score, mission); the next
		/// and previous map, the minimap, the challenge and the share-event buttons slide between
		/// stages; home goes back to the lobby.
		/// </summary>
		[Fact]
		public void TheMapShowsLevelsLocksAndTheStagePopup()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Mina");
				ToMap(host);
				CMapSelectScene map = GameHost.Active<CMapSelectScene>();
				CStage first = map.mpMapSelectMold.mpStageArray[0];
				Assert.Equal(50, map.mpMapSelectMold.mpStageArray.Length);
				Assert.Equal(0, first.mpStageObject[0].mIsLock);
				Assert.Equal(1, first.mpStageObject[1].mIsLock);
				Assert.True(Shows("1") && Shows("10") && !Shows("11"), host.Show());

				Player.Click("CStageObject#2.OnClickBtn_StartPopup");
				Assert.False(map.mpMapInfoPopUpMold.isMapInfoPopUp);
				Player.Click("CStageObject.OnClickBtn_StartPopup");
				Assert.True(map.mpMapInfoPopUpMold.isMapInfoPopUp);
				Assert.True(Shows("No Score") && Shows("- 에그윙을 <color=#FFFF00FF>탈출</color>시키세요 -"), host.Show());
				Player.Click("CMapInfoPopUpMold.Close");

				Player.Click("CMapMoveMold.OnClickBtn_NextMapBtn");
				Assert.True(Player.RunUntil(() => map.mStage == 1, 2f), host.Show());
				Assert.True(Shows("11") && Shows("20") && !Shows("1") && Shows("하니 획득 가능"), host.Show());
				Player.Click("CMapMoveMold.OnClickBtn_MapMove");
				Player.Click("CsmallmapBody#3.OnClickBtn_smallmapBody");
				Assert.True(Player.RunUntil(() => map.mStage == 2, 2f), host.Show());
				Player.Click("CMapMoveMold.OnClickBtn_MapMove");
				Player.Click("CMapMoveMold.OnClickBtn_ChallengeStage");
				Assert.True(Player.RunUntil(() => map.mStage == 0, 2f), host.Show());
				Assert.True(Shows("1") && !Shows("21"), host.Show());
				// the server's notice names stage 13 for the share event: its button jumps there
				Assert.True(map.mpMapMoveMold.mpSnsShareBtn.gameObject.activeInHierarchy);
				Player.Click("CMapMoveMold.OnClickBtn_SnsShareEvent");
				Assert.True(Player.RunUntil(() => map.mStage == 1, 2f), host.Show());

				Player.Click("CMapMoveMold.OnClickBtn_Home");
				Assert.True(host.RunUntilScene("Main", 15f), host.Show());
			}
		}

		/// <summary>
		/// Job 2: the popup's start spends a heart on the server and goes through the loading scene
		/// to the board with its UI.
		/// </summary>
		[Fact]
		public void StartingAStageSpendsAHeartAndOpensTheBoard()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Nora");
				ToMap(host);
				Player.Click("CStageObject.OnClickBtn_StartPopup");
				Player.Click("CMapInfoPopUpMold.OnClickBtn_GameStart");
				Assert.True(host.RunUntilScene("PlayScene", 20f), host.Show());
				Assert.Contains("PlayScene_UI", Player.ActiveScenes);
				Assert.Equal(4, Me(host, "Nora").Hp);
				Assert.Equal(4, CGamePlayerMgr.GetInst().mLoginAns.result.info.hp);
				Assert.Equal(1, GameController.action.lv);
			}
		}

		/// <summary>Without a heart the start is refused with the game's message, and the map stays.</summary>
		[Fact]
		public void WithoutAHeartTheStartIsRefused()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Olga");
				ToMap(host);
				lock (host.Server.World.Lock)
				{
					Me(host, "Olga").Hp = 0;
					Me(host, "Olga").HpSince = host.Server.World.Now;
				}
				Player.Click("CStageObject.OnClickBtn_StartPopup");
				Player.Click("CMapInfoPopUpMold.OnClickBtn_GameStart");
				Assert.True(Player.RunUntil(() => Shows("하트가 부족합니다."), 5f), host.Show());
				Player.Wait(2f);
				Assert.Equal(new[] { "MapSelectScene" }, Player.ActiveScenes.ToArray());
			}
		}
	}
}
