using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>The equipped skills used from the stage's bottom bar: aimed by touch, fired, counted.</summary>
	public class SkillPlayJobTests
	{
		static int Count(int id)
		{
			return CGamePlayerMgr.GetInst().mDICSkill[id].mCount;
		}

		static string SlotText(int slot)
		{
			return GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGameArray[slot - 1].mpSkillCountText.text;
		}

		/// <summary>
		/// The bottom bar's slot opens its aim panel (T on its aim); the panel is dragged onto piece
		/// by its handle, touched between two pieces (where it lies over a piece, the piece takes
		/// the touch).
		/// </summary>
		internal static T Aim<T>(int slot, JewelObj piece) where T : Component
		{
			Player.Click("CSkill_InGame#" + slot + ".OnClickBtn_Skill_InGame");
			Player.Step(2);
			T aim = GameHost.Active<T>();
			Assert.NotNull(aim);
			Vector3 at = aim.transform.parent.position;
			at = aim.transform.parent.GetComponent<BoxCollider2D>().size.x >= 1 ? new Vector3((float)System.Math.Round(at.x), at.y) : new Vector3(at.x, (float)System.Math.Round(at.y));
			Vector3 from = Camera.main.WorldToScreenPoint(at);
			Vector3 to = Camera.main.WorldToScreenPoint(piece.transform.position);
			Player.Touch(from.x, from.y);
			Player.Step(2);
			Player.Drag(to.x, to.y);
			Player.Step(2);
			Player.Release();
			Player.Step(2);
			return aim;
		}

		/// <summary>The pieces of the board that pass the test (the egg never goes).</summary>
		static List<JewelObj> Pieces(System.Func<int, int, JewelObj, bool> which)
		{
			List<JewelObj> list = new List<JewelObj>();
			for (int x = 0; x < 8; x++)
				for (int y = 0; y < 8; y++)
				{
					JewelObj p = JewelSpawner.spawn.JewelGribScript[x, y];
					if (p != null && p.jewel.JewelType != (int)JewelObj.JewelType.STAR && which(x, y, p))
						list.Add(p);
				}
			return list;
		}

		/// <summary>
		/// A new player buys the character Magic (its skill, all of a colour, comes with it), sets the
		/// bomb and that skill into slots 3 and 4 beside the column missile, and starts level 1. Each
		/// slot opens its aim, dragged onto a piece and fired: the column, nine pieces around the
		/// piece, every piece of its colour go, and each count and slot text drop by one. Maru's
		/// skill, set into slot 1, counts five chains down, and again when it is used again.
		/// </summary>
		[Fact]
		public void EquippedSkillsAreAimedAndFiredFromTheBottomBar()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Mina");
				Player.Click("MainManager.OnClickBtn_CharMold");
				Player.Click("CCharItem#4.OnClickBtn_Select");	// 1005, 50 gems
				Player.Click("CCharBuy.OnClickBtn_Buy");
				Player.Click("CCharBuyMold.OnClickBtn_CharBuy");
				Assert.True(Player.RunUntil(() => CGamePlayerMgr.GetInst().mDICSkill.ContainsKey(2008), 10f), host.Show());
				LoginResult.Info me = CGamePlayerMgr.GetInst().mLoginAns.result.info;
				Player.Click("CSkillInvenItem#3.OnClickBtn_SkillInvenItem");	// 2004
				Player.Click("CEquipSkill#3.OnClickBtn_Equip");
				Assert.True(Player.RunUntil(() => me.skill3 == 2004, 10f), host.Show());
				Player.Click("CSkillInvenItem#4.OnClickBtn_SkillInvenItem");	// 2008
				Player.Click("CEquipSkill#4.OnClickBtn_Equip");
				Assert.True(Player.RunUntil(() => me.skill4 == 2008, 10f), host.Show());
				host.Server.World.ByNick("Mina").CashPoint = me.cashPoint = 70;
				Player.Click("CCharItem#6.OnClickBtn_Select");	// 1007, 70 gems
				Player.Click("CCharBuy.OnClickBtn_Buy");
				Player.Click("CCharBuyMold.OnClickBtn_CharBuy");
				Assert.True(Player.RunUntil(() => CGamePlayerMgr.GetInst().mDICSkill.ContainsKey(2010), 10f), host.Show());
				Player.Click("CSkillInvenItem#5.OnClickBtn_SkillInvenItem");	// 2010
				Player.Click("CEquipSkill#1.OnClickBtn_Equip");
				Assert.True(Player.RunUntil(() => me.skill1 == 2010, 10f), host.Show());

				Player.Click("MainManager.GameStart", "0");
				Assert.True(host.RunUntilScene("MapSelectScene", 15f), host.Show());
				Player.Step(2);
				Player.Click("CStageObject.OnClickBtn_StartPopup");
				Player.Click("CMapInfoPopUpMold.OnClickBtn_GameStart");
				Assert.True(host.RunUntilScene("PlayScene", 20f), host.Show());
				Assert.True(Player.RunUntil(() => GameController.action.GameState == (int)GAMESTATE.GAMING, 20f), host.Show());
				Assert.Equal(new[] { "3", "3", "3" }, new[] { SlotText(2), SlotText(3), SlotText(4) });

				// the column missile (slot 2): its bar onto column 5
				List<JewelObj> gone = Pieces((x, y, p) => x == 5);
				List<JewelObj> kept = Pieces((x, y, p) => x != 5);
				Aim<ColaItemCollider>(2, JewelSpawner.spawn.JewelGribScript[5, 4]);
				Player.Click("ColaItemCollider.buttonClick");
				Assert.True(Player.RunUntil(() => GameHost.Active<ColaItemCollider>() == null, 5f), host.Show());
				Assert.True(gone.All(p => p == null) && kept.All(p => p != null), host.Show());
				Assert.Equal(2, Count(2002));
				Assert.Equal("2", SlotText(2));
				Player.Wait(2f);

				// the bomb (slot 3): onto the piece at 3,3; nine pieces of columns 2-4 go (the pieces
				// above fall into the blast while it runs, a piece a frame)
				List<JewelObj> near = Pieces((x, y, p) => x >= 2 && x <= 4);
				kept = Pieces((x, y, p) => x < 2 || x > 4 || y < 2);
				Aim<BombItemCollider>(3, JewelSpawner.spawn.JewelGribScript[3, 3]);
				Player.Click("BombItemCollider.buttonClick");
				Assert.True(Player.RunUntil(() => GameHost.Active<BombItemCollider>() == null, 5f), host.Show());
				Assert.True(Player.RunUntil(() => near.Count(p => p == null) == 9, 2f), host.Show());
				Assert.True(kept.All(p => p != null), host.Show());
				Assert.Equal(2, Count(2004));
				Assert.Equal("2", SlotText(3));
				Player.Wait(2f);

				// all of a colour (slot 4): onto the piece at 1,6, whose colour goes
				int colour = JewelSpawner.spawn.JewelGribScript[1, 6].jewel.JewelType;
				gone = Pieces((x, y, p) => p.jewel.JewelType == colour);
				kept = Pieces((x, y, p) => p.jewel.JewelType != colour);
				Aim<SameBlockItem>(4, JewelSpawner.spawn.JewelGribScript[1, 6]);
				Player.Click("SameBlockItem.ButtonClick");
				Assert.True(Player.RunUntil(() => GameHost.Active<SameBlockItem>() == null, 5f), host.Show());
				Assert.True(gone.Count > 1 && gone.All(p => p == null) && kept.All(p => p != null), host.Show());
				Assert.Equal(2, Count(2008));
				Assert.Equal("2", SlotText(4));
				Player.Wait(2f);

				// Maru's skill (slot 1): five chains counted down; used again, it counts five again
				Text left = GameController.action.skillCountCheckText_Maru;
				Player.Click("CSkill_InGame#1.OnClickBtn_Skill_InGame");
				Assert.True(Player.RunUntil(() => left.text == "5", 5f), host.Show());
				for (int k = 0; k < 10 && left.text != ""; k++)
					Assert.True(StageJobTests.PlayOneMove(), host.Show());
				Assert.Equal("", left.text);
				Player.Click("CSkill_InGame#1.OnClickBtn_Skill_InGame");
				Assert.True(Player.RunUntil(() => left.text == "5", 5f), host.Show());
				Assert.Equal(1, Count(2010));
			}
		}

		/// <summary>
		/// The aim's cancel (ColaItemCollider.buttonClick_Cancel) closes it without a shot: the bar
		/// is back, the marks are off, no piece goes and the count stays; the slot opens it again.
		/// </summary>
		[Fact]
		public void ACancelledAimGivesTheBarBackWithoutSpending()
		{
			using (GameHost host = new GameHost())
			{
				StageJobTests.StartLevel(host, "Cleo", 1);
				List<JewelObj> all = Pieces((x, y, p) => true);
				Aim<ColaItemCollider>(2, JewelSpawner.spawn.JewelGribScript[5, 4]);
				Assert.Null(GameHost.Active<CPlayScene_UI_BottomMold>());
				Assert.Equal(Pieces((x, y, p) => x == 5).Count, Pieces((x, y, p) => p.transform.GetChild(3).gameObject.activeSelf).Count);
				Player.Click("ColaItemCollider.buttonClick_Cancel");
				Player.Wait(2f);
				Assert.Null(GameHost.Active<ColaItemCollider>());
				Assert.NotNull(GameHost.Active<CPlayScene_UI_BottomMold>());
				Assert.Empty(Pieces((x, y, p) => p.transform.GetChild(3).gameObject.activeSelf));
				Assert.True(all.All(p => p != null), host.Show());
				Assert.Equal(3, Count(2002));
				Assert.Equal("3", SlotText(2));
				Player.Click("CSkill_InGame#2.OnClickBtn_Skill_InGame");
				Player.Step(2);
				Assert.NotNull(GameHost.Active<ColaItemCollider>());
			}
		}
	}
}
