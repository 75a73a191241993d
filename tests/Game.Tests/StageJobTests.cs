using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>The stage map, starting and playing a stage, its result and the continue offer.</summary>
	public class StageJobTests
	{
		internal static Member Me(GameHost host, string nick)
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

		/// <summary>
		/// One move as a player reads the board: a special piece or a group of three or more of a
		/// colour is pressed and released; else two neighbours that would line up three are
		/// swapped by a drag. False when the board offers neither.
		/// </summary>
		internal static bool PlayOneMove(bool aimedOnly = false)
		{
			JewelObj[,] g = JewelSpawner.spawn.JewelGribScript;
			int[,] b = new int[8, 8];
			for (int x = 0; x < 8; x++)
				for (int y = 0; y < 8; y++)
					b[x, y] = g[x, y] == null ? -1 : g[x, y].jewel.JewelType;
			// where the mission is first (under the egg, which falls toward the bottom row, the target
			// blocks, the obstacles): a group there is pressed, else a swap lines three up there; then anywhere
			for (int pass = 0; pass < (aimedOnly ? 1 : 2); pass++)
			{
				// the biggest group (big chains leave bonus pieces)
				int best = 2, bx = 0, by = 0;
				for (int x = 0; x < 8; x++)
					for (int y = 0; y < 8; y++)
					{
						int n = b[x, y] == (int)JewelObj.JewelType.GAMESET ? 99 : b[x, y] >= 0 && b[x, y] < 6 && (pass == 1 || Aimed(b, x, y)) ? Group(b, x, y) : 0;
						if (n > best)
						{
							best = n;
							bx = x;
							by = y;
						}
					}
				if (best > 2)
				{
					Press(g[bx, by], null);
					return true;
				}
				for (int x = 0; x < 8; x++)
					for (int y = 0; y < 8; y++)
						for (int d = 0; d < 2; d++)
						{
							int x2 = x + 1 - d, y2 = y + d;
							if (x2 > 7 || y2 > 7 || b[x, y] < 0 || b[x, y] > 5 || b[x2, y2] < 0 || b[x2, y2] > 5 || b[x, y] == b[x2, y2])
								continue;
							int[,] s = (int[,])b.Clone();
							s[x, y] = b[x2, y2];
							s[x2, y2] = b[x, y];
							if ((Line(s, x, y) || Line(s, x2, y2)) && (pass == 1 || AimedGroup(s)))
							{
								Press(g[x, y], g[x2, y2]);
								return true;
							}
						}
			}
			return false;
		}

		/// <summary>Under the egg, a target block, or on or beside an obstacle or a locked or crystal cell.</summary>
		static bool Aimed(int[,] b, int x, int y)
		{
			CellObj[,] c = GribManager.cell.GribCellObj;
			return Enumerable.Range(y + 1, 7 - y).Any(e => b[x, e] == (int)JewelObj.JewelType.STAR)
				|| (GameController.action.missionType == (int)MissionType.BLOCK_MISSION && b[x, y] == GameController.action.MissionBlockType)
				|| new[] { (x, y), (x - 1, y), (x + 1, y), (x, y - 1), (x, y + 1) }.Any(p => p.Item1 >= 0 && p.Item2 >= 0 && p.Item1 < 8 && p.Item2 < 8
					&& c[p.Item1, p.Item2] != null && (c[p.Item1, p.Item2].cell.CellType > 1 || c[p.Item1, p.Item2].cell.CellEffect > 0));
		}

		static bool AimedGroup(int[,] b)
		{
			for (int x = 0; x < 8; x++)
				for (int y = 0; y < 8; y++)
					if (b[x, y] >= 0 && b[x, y] < 6 && Aimed(b, x, y) && Group(b, x, y) >= 3)
						return true;
			return false;
		}

		static int Group(int[,] b, int x, int y)
		{
			bool[,] seen = new bool[8, 8];
			System.Collections.Generic.Stack<(int, int)> todo = new System.Collections.Generic.Stack<(int, int)>();
			todo.Push((x, y));
			int n = 0;
			while (todo.Count > 0)
			{
				(int cx, int cy) = todo.Pop();
				if (cx < 0 || cy < 0 || cx > 7 || cy > 7 || seen[cx, cy] || b[cx, cy] != b[x, y])
					continue;
				seen[cx, cy] = true;
				n++;
				todo.Push((cx + 1, cy)); todo.Push((cx - 1, cy)); todo.Push((cx, cy + 1)); todo.Push((cx, cy - 1));
			}
			return n;
		}

		internal static bool Line(int[,] b, int x, int y)
		{
			int h = 1, v = 1;
			for (int i = x - 1; i >= 0 && b[i, y] == b[x, y]; i--) h++;
			for (int i = x + 1; i < 8 && b[i, y] == b[x, y]; i++) h++;
			for (int i = y - 1; i >= 0 && b[x, i] == b[x, y]; i--) v++;
			for (int i = y + 1; i < 8 && b[x, i] == b[x, y]; i++) v++;
			return h >= 3 || v >= 3;
		}

		/// <summary>A finger on the piece (and dragged onto the other one), then lifted; the board settles.</summary>
		internal static void Press(JewelObj piece, JewelObj onto)
		{
			Vector3 s = Camera.main.WorldToScreenPoint(piece.transform.position);
			Player.Touch(s.x, s.y);
			Player.Step(2);
			if (onto != null)
			{
				Vector3 e = Camera.main.WorldToScreenPoint(onto.transform.position);
				Player.Drag(e.x, e.y);
				Player.Step(2);
			}
			Player.Release();
			Player.Wait(1.5f);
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
		/// A new guest whose map the server has opened up to level (as after winning the ones
		/// before), from the lobby to that level's board, until its clock runs (or only until the
		/// scene is up).
		/// </summary>
		internal static GameController StartLevel(GameHost host, string nick, int level, bool untilPlay = true)
		{
			host.NewGuestToLobby(nick);
			lock (host.Server.World.Lock)
			{
				Me(host, nick).ChallengeLevel = level;
			}
			host.SwitchPlayer(null);
			host.BackToLobby();
			ToMap(host);
			Player.Click("CStageObject#" + level + ".OnClickBtn_StartPopup");
			Player.Click("CMapInfoPopUpMold.OnClickBtn_GameStart");
			Assert.True(host.RunUntilScene("PlayScene", 20f), host.Show());
			Assert.Equal(level, GameController.action.lv);
			Assert.True(!untilPlay || Player.RunUntil(() => GameController.action.GameState == (int)GAMESTATE.GAMING, 20f), host.Show());
			return GameController.action;
		}

		/// <summary>Moves until the stage is over (or maxMoves).</summary>
		internal static void PlayUntilOver(int maxMoves)
		{
			for (int i = 0; i < maxMoves && GameController.action.GameState == (int)GAMESTATE.GAMING; i++)
			{
				if (!PlayOneMove())
					Player.Wait(0.5f);
			}
		}

		/// <summary>
		/// Job 2: the board opens with its mission popup; a press on a group pops it (score and the
		/// escape gauge move); Escape pauses the clock and resumes it; the bottom bar's row missile
		/// is aimed and fired (one fewer left), then aimed again at another row; the in-game shop
		/// opens on the gem tab and closes; the pause panel's way out goes to the map.
		/// </summary>
		[Fact]
		public void TheStageIsPlayedByTouchesWithPauseAndShop()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Rosa");
				ToMap(host);
				Player.Click("CStageObject.OnClickBtn_StartPopup");
				Player.Click("CMapInfoPopUpMold.OnClickBtn_GameStart");
				Assert.True(host.RunUntilScene("PlayScene", 20f), host.Show());
				GameController game = GameController.action;
				Assert.True(Player.RunUntil(() => game.missionPopup.activeInHierarchy, 10f), host.Show());
				Assert.True(game.missionPopup.transform.GetChild(1).GetChild(0).gameObject.activeSelf);
				Assert.True(Player.RunUntil(() => game.GameState == (int)GAMESTATE.GAMING, 20f), host.Show());
				Assert.False(game.missionPopup.activeInHierarchy);

				Assert.True(PlayOneMove());
				Assert.True(CGamePlayerMgr.GetInst().mGameScore > 0);
				Assert.True(EffectSpawner.effect.CageHp.value > 0);

				Player.Key(KeyCode.Escape);
				Player.Step(2);
				Assert.Equal((int)GAMESTATE.PAUSE, game.GameState);
				float left = Timer.timer.GameTime;
				Player.Wait(3f);
				Assert.Equal(left, Timer.timer.GameTime);
				Player.Key(KeyCode.Escape);
				Player.Step(2);
				Assert.Equal((int)GAMESTATE.GAMING, game.GameState);
				Player.Wait(2f);
				Assert.True(Timer.timer.GameTime < left);

				// the bottom bar's first skill (the row missile): its aim dragged onto a row, then fired
				int missiles = CGamePlayerMgr.GetInst().mDICSkill[2001].mCount;
				Player.Wait(1f);
				SkillPlayJobTests.Aim<rowMissileItemCollider>(1, JewelSpawner.spawn.JewelGribScript[3, 4]);
				float gauge = EffectSpawner.effect.CageHp.value;
				Player.Click("rowMissileItemCollider.buttonClick");
				Assert.True(Player.RunUntil(() => GameHost.Active<rowMissileItemCollider>() == null, 5f), host.Show());
				Assert.Equal(gauge + 16, EffectSpawner.effect.CageHp.value);
				Assert.Equal(missiles - 1, CGamePlayerMgr.GetInst().mDICSkill[2001].mCount);
				Player.Wait(2f);
				// the second shot's aim is dragged too: row 1 goes, row 0 stays
				JewelObj[,] g = JewelSpawner.spawn.JewelGribScript;
				JewelObj[] row1 = Enumerable.Range(0, 8).Select(x => g[x, 1]).ToArray(), row0 = Enumerable.Range(0, 8).Select(x => g[x, 0]).ToArray();
				SkillPlayJobTests.Aim<rowMissileItemCollider>(1, g[3, 1]);
				Player.Click("rowMissileItemCollider.buttonClick");
				Assert.True(Player.RunUntil(() => row1.All(p => p == null), 5f), host.Show());
				Assert.True(row0.All(p => p != null), host.Show());
				Player.Wait(2f);

				Player.Click("CShopMold.OnClickBtn_ShopOpen", "2");
				Assert.True(Player.RunUntil(() => Shows("11,000"), 3f), host.Show());
				Player.Click("CShopMold.OnClickBtn_ShopClose");
				Assert.True(Player.RunUntil(() => !Shows("11,000"), 3f), host.Show());

				Player.Key(KeyCode.Escape);
				Player.Step(2);
				Player.Click("Timer.GoMap");
				Assert.True(host.RunUntilScene("MapSelectScene", 15f), host.Show());
			}
		}

		/// <summary>
		/// Job 3: the first level played to its end wins: WinUI saves it (score, stars, best record,
		/// coins, experience, the first-clear gift); the server opens level 2; the board is stopped
		/// behind the result; its next-stage button goes to the map with level 2's popup open; after
		/// a restart the map shows level 1 with its stars and level 2 open.
		/// </summary>
		[Fact]
		public void AWonStageIsSavedAndTheNextLevelOpensAfterARestart()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Sara");
				StartFirstLevel(host);
				PlayUntilOver(40);
				Assert.True(Player.RunUntil(() => GameHost.Active<WinUI>() != null, 30f), host.Show());
				Member me = Me(host, "Sara");
				Assert.True(Player.RunUntil(() => me.ChallengeLevel == 2 && PlayerPrefs.GetString("SaveData") == "", 10f), host.Show());
				int score = (int)CGamePlayerMgr.GetInst().mGameScore;
				Assert.Equal(score, me.Score[0]);
				Assert.InRange(me.Star[0], 1, 3);
				Assert.True(Player.RunUntil(() => GameHost.Active<WinUI>().firstGift.activeSelf, 15f), host.Show());
				Assert.True(Shows(score.ToString()) && Shows("+20exp") && Shows("200"), host.Show());
				Player.Click("WinUI.CloseFirstClearGiftPanel");
				Assert.False(GameHost.Active<WinUI>().firstGift.activeSelf);
				for (int i = 0; i < 3; i++)
					PlayOneMove();
				Assert.Equal(score, (int)CGamePlayerMgr.GetInst().mGameScore);
				Player.Click("WinUI.Fadeout", "2");
				Assert.True(host.RunUntilScene("MapSelectScene", 15f), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<CMapInfoPopUpMold>() != null, 5f), host.Show());
				Assert.Equal(2, CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel);

				host.SwitchPlayer(null);
				host.BackToLobby();
				ToMap(host);
				CStage first = GameHost.Active<CMapSelectScene>().mpMapSelectMold.mpStageArray[0];
				Assert.Equal(0, first.mpStageObject[1].mIsLock);
				Assert.Equal(1, first.mpStageObject[2].mIsLock);
				Assert.Equal(me.Star[0], CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[0].star);
				Player.Click("CStageObject.OnClickBtn_StartPopup");
				Assert.True(Shows(score.ToString("#,##0")), host.Show());
			}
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
				Assert.True(Player.RunUntil(() => Shows("제한시간 10초 추가") && Shows("50"), 1f), host.Show());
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
				Player.Click("Timer.GoMap");
				Assert.True(host.RunUntilScene("MapSelectScene", 15f), host.Show());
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

		/// <summary>
		/// The egg mission (level 3, two eggs, 25 swaps): pieces popped or swapped away
		/// under the egg let it fall; when the last piece under it can't be lined up, the row
		/// missile clears the bottom row. Each egg that reaches the bottom is counted and the next
		/// one appears at the top; with none left the stage is won.
		/// </summary>
		[Fact]
		public void TheEggStageIsWonWhenBothEggsReachTheBottom()
		{
			using (GameHost host = new GameHost())
			{
				GameController game = StartLevel(host, "Edda", 3);
				Assert.Equal(2, game.missionType);
				Assert.Equal(2, game.hp_egg);
				Assert.Equal(7, (int)game.JewelStar.jewel.JewelPosition.y);
				JewelObj first = game.JewelStar;
				for (int i = 0; i < 80 && game.GameState == (int)GAMESTATE.GAMING; i++)
				{
					if (PlayOneMove(true))
						continue;
					if (game.JewelStar && (int)game.JewelStar.jewel.JewelPosition.y == 1)
					{
						int x = (int)game.JewelStar.jewel.JewelPosition.x == 2 ? 3 : 2;
						SkillPlayJobTests.Aim<rowMissileItemCollider>(1, JewelSpawner.spawn.JewelGribScript[x, 0]);
						Player.Click("rowMissileItemCollider.buttonClick");
						Player.Wait(3f);
					}
					else if (!PlayOneMove())
						Player.Wait(0.5f);
					if (game.hp_egg == 1 && first != null)
					{
						Assert.True(first == null);
						Assert.True(Player.RunUntil(() => game.JewelStar, 2f), host.Show());
						first = null;
					}
				}
				Assert.Equal(0, game.hp_egg);
				Assert.True(Player.RunUntil(() => GameHost.Active<WinUI>() != null, 30f), host.Show());
				Assert.True(Player.RunUntil(() => Me(host, "Edda").ChallengeLevel == 4, 10f), host.Show());
			}
		}

		/// <summary>
		/// Level 10's table row (obstacleType 1) sends a black cloud over the board; each
		/// touch counts it down; at zero it gives the bonus power once and its clip removes it.
		/// </summary>
		[Fact]
		public void LevelTensBlackCloudIsTouchedDown()
		{
			using (GameHost host = new GameHost())
			{
				StartLevel(host, "Rita", 10, false);
				ObstacleTouch cloud = null;
				Assert.True(Player.RunUntil(() => (cloud = GameHost.Active<ObstacleTouch>()) != null, 20f), host.Show());
				Assert.Equal(10, cloud.touchCnt);
				Assert.Same(cloud.transform.parent.gameObject, cloud.Pobj);
				int bonus = GameController.action.finishBlocks.Count;
				for (int i = 0; i < 10; i++)
				{
					Vector3 s = Camera.main.WorldToScreenPoint(cloud.transform.position);
					Player.Touch(s.x, s.y);
					Player.Step(1);
					Player.Release();
					Player.Step(1);
				}
				Assert.Equal(0, cloud.touchCnt);
				Assert.Equal(bonus + 1, GameController.action.finishBlocks.Count);
				GameObject root = cloud.Pobj;
				Assert.True(Player.RunUntil(() => root == null, 2f), host.Show());
			}
		}
	}
}
