using System.Linq;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>Issue 14: battles (rank battle against the bot, with a player online, with a friend, rooms).</summary>
	public class BattleJobTests
	{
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
				Assert.True(Player.RunUntil(() => GameHost.Active<GameReadySet>() != null, 15f), host.Show());
				// the end of the "ready, go" animation
				Player.Click("GameReadySet.DestoryObject");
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
	}
}
