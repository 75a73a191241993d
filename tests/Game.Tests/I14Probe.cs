using System.Linq;
using Xunit;
using UnityEngine;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;
	public class I14Probe
	{
		[Fact]
		public void Probe()
		{
			using (GameHost host = new GameHost())
			{
				host.SwitchPlayer("bob");
				host.NewGuestToLobby("Bob");
				host.SwitchPlayer(null);
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickMenu_BattleField");
				Player.Click("CMultiBattleFieldMold.OnClickBtn_RankingBattleMode");
				Player.Wait(2f);
				Player.Click("CMultiRankBattleListPanel.OnClick_GameStart");
				Assert.True(host.RunUntilScene("PlayScene", 30f));
				Assert.True(Player.RunUntil(() => GameHost.Active<GameReadySet>() != null, 15f));
				Player.Click("GameReadySet.DestoryObject");
				Player.Wait(1f);
				var all = GameController.action.jewels.GetComponentsInChildren<JewelObj>(true);
				System.Console.WriteLine("XX jewels " + all.Length + " active " + all.Count(j => j.gameObject.activeInHierarchy));
				for (int k = 0; k < 30; k++)
				{
					all = GameController.action.jewels.GetComponentsInChildren<JewelObj>();
					var j = all[(k * 7) % all.Length];
					Vector3 s = Camera.main.WorldToScreenPoint(j.transform.position);
					Player.Touch(s.x, s.y); Player.Step(2); Player.Release(); Player.Wait(1.5f);
					System.Console.WriteLine("XX " + s + " type " + j.jewel.JewelType + " enemy " + GameController.action.enemyCharHp.value + " my " + GameController.action.myCharHp.value + " state " + GameController.action.GameState);
				}
			}
		}
	}
}
