/*
 * Runs purchases through the shop, the gem store, the character and skill panels, the map scene's
 * shop and the collection screen. Each test compares the client's login info, read through Me,
 * with on-screen text and, for money, with the server-side member. The asserts rely on a new
 * guest's starting stock: 50 gems, and 3 of skill 2001. Store purchases are refused unless
 * Billing.StoreBilling.PayNextPurchaseForTest is called before each one that should succeed. Shows
 * here matches substrings, so a price or count finds any text that contains it.
 */
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>Shop, gems for money, characters, skills, collection.</summary>
	public class ShopJobTests
	{
		/// <summary>
		/// Read afresh on every access, so values taken after a purchase reflect the latest stored
		/// login answer.
		/// </summary>
		static LoginResult.Info Me
		{
			get { return CGamePlayerMgr.GetInst().mLoginAns.result.info; }
		}

		static bool Shows(string text)
		{
			// Any visible text containing the given text counts, so "600" also matches a text such
			// as "1,600".
			return Player.VisibleTexts().Exists(t => t.Contains(text));
		}

		[Fact]
		public void ShopBuysAHeartForCoinsAndSendsToTheGemTabWhenGemsAreShort()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				// Taken before buying, so the checks are relative: coin - 500 after the heart, and
				// hp + 1.
				int hp = Me.hp, coin = Me.coin;
				Player.Click("MainManager.ShopOpen", "0");
				Player.Click("ShopItem.OnClickBtn_Buy", "0");	// 1 heart for 500 coins
				Assert.True(Shows("1 하트를"), host.Show());
				Player.Click("CBuyPanel.OnClickBtn_ItemBuy");
				Assert.True(Player.RunUntil(() => Me.coin == coin - 500, 10f), host.Show());
				Assert.Equal(hp + 1, Me.hp);
				// The lobby shows coins with group separators, so 12500 would read "12,500".
				Assert.Equal((coin - 500).ToString("#,##0"), MainManager.main.gold.text);

				// the coin tab's third item costs 100 gems; a new player has 50
				Player.Click("MainManager.ShopOpen", "1");
				// "#8" selects which ShopItem instance is clicked. Its 100 gems exceed the 50
				// held, so the buy is refused and cashPoint stays at 50.
				Player.Click("ShopItem#8.OnClickBtn_Buy", "0");
				Player.Click("CBuyPanel.OnClickBtn_ItemBuy");
				Assert.True(Player.RunUntil(() => Shows("보석이 부족합니다."), 10f), host.Show());
				Assert.Equal(50, Me.cashPoint);
				// Changing shop moves to the gem tab, index 2, both as the selected tab and as the
				// active panel.
				Player.Click("CBuyFailedPanel.OnClickBtn_ChangeShop");
				Assert.True(ShopManager.shopmanager.tabs[2].isOn);
				Assert.True(ShopManager.shopmanager.panels[2].activeSelf);
			}
		}

		[Fact]
		public void GemsForMoneyAreRefusedUnpaidAndArriveWhenTheStorePaid()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.ShopOpen", "2");
				Player.Click("ShopItem.OnClickbtn_CashBuy", "0");	// 10 gems
				Player.Click("CBuyPanel.OnClickBtn_ItemBuy");
				// Without a paid store purchase the buy fails and the gems stay at 50.
				Assert.True(Player.RunUntil(() => Shows("결제 실패"), 10f), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				Player.Wait(1f);
				Assert.Equal(50, Me.cashPoint);
				// A receipt with a made-up token and signature is refused as well, and the
				// server's CashPoint stays 50, not just the client's.
				Player.Click("CUnityIAP.OnStoreBillAndroidReq", "3", "made-up-token", "made-up-signature");	// a receipt no store signed
				Assert.True(Player.RunUntil(() => Shows("결제 실패"), 10f), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				Assert.Equal(50, host.Server.World.ByNick("Alice").CashPoint);

				// Paid once, the 10 gem item raises 50 to 60, and the lobby label follows.
				Billing.StoreBilling.PayNextPurchaseForTest();
				Player.Click("ShopItem.OnClickbtn_CashBuy", "0");
				Player.Click("CBuyPanel.OnClickBtn_ItemBuy");
				Assert.True(Player.RunUntil(() => Me.cashPoint == 60, 10f), host.Show());
				Assert.Equal("60", MainManager.main.cash.text);

				Billing.StoreBilling.PayNextPurchaseForTest();
				Player.Click("ShopItem.OnClickbtn_CashBuy", "0");
				// The other buy path, paid again, raises 60 to 70 and leaves the "oneBill" pref
				// empty.
				Player.Click("CBuyPanel.OnClickBtn_OneStoreItemBuy");
				Assert.True(Player.RunUntil(() => Me.cashPoint == 70, 10f), host.Show());
				Assert.Equal("", UnityEngine.PlayerPrefs.GetString("oneBill"));
			}
		}

		[Fact]
		public void APlayerBuysAndEquipsACharacterButNotOneBeyondTheirGems()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickBtn_CharMold");
				// The third character, 1003, costs 30 gems: 50 - 30 = 20 left, as checked once it
				// is owned.
				Player.Click("CCharItem#2.OnClickBtn_Select");	// 1003, 30 gems
				Player.Click("CCharBuy.OnClickBtn_Buy");
				Player.Click("CCharBuyMold.OnClickBtn_CharBuy");
				Assert.True(Player.RunUntil(() => CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(1003), 10f), host.Show());
				Assert.Equal(20, Me.cashPoint);
				Player.Click("CCharacterPanel.OnClickBtn_Equip");
				UnityEngine.SpriteRenderer lobby = MainManager.main.mpMainCharacterMold.mpMainCharacterPanel.GetComponent<UnityEngine.SpriteRenderer>();
				// Equipping replaces the lobby character's sprite with one named "1003", and
				// selectedCharacterId follows.
				Assert.True(Player.RunUntil(() => lobby.sprite != null && lobby.sprite.name == "1003", 10f), host.Show());
				Assert.Equal(1003, Me.selectedCharacterId);
				Player.Click("CCharacterMold.OnClick_mpCharItemSetEffectPanelOpen");	// the character's set bonuses
				Assert.True(Shows("2세트 - 이동 +1"), host.Show());

				// 1005 costs 50 gems with 20 left, so the buy is refused and the character is not
				// added.
				Player.Click("CCharItem#4.OnClickBtn_Select");	// 1005, 50 gems
				Player.Click("CCharItem#4.OnClickBtn_Buy");
				Assert.True(Player.RunUntil(() => Shows("보석이 부족합니다."), 10f), host.Show());
				Assert.False(CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(1005));
			}
		}

		[Fact]
		public void SkillsAreBoughtByCountEquippedIntoASlotAndRemoved()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				int coin = Me.coin;
				Player.Click("MainManager.OnClickBtn_CharMold");
				Player.Click("CSkillInvenItem.OnClickBtn_SkillInvenItem");	// 2001, 300 coins, 3 held
				Player.Click("CSkillPanel.OnClickBtn_SkillBuySet");
				// The count cannot go below 1, so down, up, up, down ends at 2: 2 × 300 = 600
				// coins, and the 3 held become 5.
				Player.Click("CSkillBuyPanel.OnClickBtn_CountDown");	// stays at 1
				Player.Click("CSkillBuyPanel.OnClickBtn_CountUp");
				Player.Click("CSkillBuyPanel.OnClickBtn_CountUp");
				Player.Click("CSkillBuyPanel.OnClickBtn_CountDown");
				Assert.True(Shows("600"), host.Show());
				Player.Click("CSkillBuyPanel.OnClickBtn_SkillBuy");
				Assert.True(Player.RunUntil(() => CGamePlayerMgr.GetInst().mDICSkill[2001].mCount == 5, 10f), host.Show());
				Assert.Equal(coin - 600, Me.coin);

				// Skill 2004 is not in a slot yet; equipping it through the third slot sets
				// skill3, and SkillOff clears it back to 0.
				Player.Click("CSkillInvenItem#3.OnClickBtn_SkillInvenItem");	// 2004, not in a slot
				Player.Click("CEquipSkill#3.OnClickBtn_Equip");
				Assert.True(Player.RunUntil(() => Me.skill3 == 2004, 10f), host.Show());
				Player.Click("CEquipSkill#3.OnClickBtn_select");
				Player.Click("CSkillPanel.OnClickBtn_SkillOff");
				Assert.True(Player.RunUntil(() => Me.skill3 == 0, 10f), host.Show());
			}
		}

		[Fact]
		public void ASkillBeyondTheCoinsIsRefused()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickBtn_CharMold");
				Player.Click("CSkillInvenItem.OnClickBtn_SkillInvenItem");
				Player.Click("CSkillPanel.OnClickBtn_SkillBuySet");
				// Twenty raises from 1 give 21, and 21 × 300 = 6300 coins are more than a new
				// guest has, so the buy is refused and the 3 held stay.
				for (int i = 0; i < 20; i++)
				{
					Player.Click("CSkillBuyPanel.OnClickBtn_CountUp");	// 21 × 300 coins
				}
				Player.Click("CSkillBuyPanel.OnClickBtn_SkillBuy");
				Assert.True(Player.RunUntil(() => Shows("코인이 부족합니다."), 10f), host.Show());
				Assert.Equal(3, CGamePlayerMgr.GetInst().mDICSkill[2001].mCount);
			}
		}

		[Fact]
		public void OnTheMapTheShopSellsCoinsAndTheStagePopupSellsSkills()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				int coin = Me.coin;
				Player.Click("MainManager.GameStart", "0");
				Assert.True(host.RunUntilScene("MapSelectScene", 20f), host.Show());
				Player.Click("CShopMold.OnClickBtn_ShopOpen", "1");
				// On the map shop, 1000 coins cost 10 gems: coins rise by 1000, and gems drop from
				// 50 to 40.
				Player.Click("ShopItem#6.OnClickBtn_Buy", "1");	// 1,000 coins for 10 gems
				Player.Click("CBuyPanel.OnClickBtn_ItemBuy");
				Assert.True(Player.RunUntil(() => Me.coin == coin + 1000, 10f), host.Show());
				CShopMold shop = UnityEngine.Object.FindObjectOfType<CShopMold>();
				Assert.Equal((coin + 1000).ToString("#,##0"), shop.gold.text);
				Assert.Equal("40", shop.cash.text);

				// Two of skill 2001 at 300 each cost 600, so the coins end at coin + 1000 - 600 =
				// coin + 400, and the 3 held become 5.
				Player.Click("CSelcetSceneSkill.OnClickbtn_Buy");	// slot 1: 2001, 300 coins
				Player.Click("CSkillBuyMapPanel.OnClickBtn_CountUp");
				Player.Click("CSkillBuyMapPanel.OnClickBtn_Buy");
				Assert.True(Player.RunUntil(() => CGamePlayerMgr.GetInst().mDICSkill[2001].mCount == 5, 10f), host.Show());
				Assert.Equal((coin + 400).ToString("#,##0"), shop.gold.text);
			}
		}

		[Fact]
		public void TheCollectionShowsThePartsTheServerGranted()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				GameServer.Member alice = host.Server.World.ByNick("Alice");
				// The parts are granted on the server only; SwitchPlayer(null) and BackToLobby
				// make the client load them again.
				alice.Collect.Add(4037);
				alice.Collect.Add(4038);
				host.SwitchPlayer(null);
				host.BackToLobby();

				Player.Click("MainManager.OnClickBtn_CollectionMold");
				// Two of the set's ten parts are owned, so the count reads "2/10" and only the
				// owned slot shows its got marker.
				Assert.True(Shows("2/10"), host.Show());
				CRobotCollectionItem robot = MainManager.main.mpCollectionMold.mpRobbotCollection;
				Assert.True(robot.Collects[1].isGetItem.activeSelf);
				Assert.False(robot.Collects[2].isGetItem.activeSelf);
				Player.Click("CCollectionMold.OnClick_moveNext");
				Assert.True(MainManager.main.mpCollectionMold.dralelorList[1].activeSelf);
				// An owned part's tooltip shows the acquired text, while 4039, not owned, tells
				// where it is found.
				Player.Click("CRobotCollectionItem.ShowTooltip", "4038");
				Assert.True(Shows("획득 완료"), host.Show());
				Player.Click("CRobotCollectionItem.OnClick_TooltipClose");
				Player.Click("CRobotCollectionItem.ShowTooltip", "4039");
				Assert.True(Shows("스테이지에서 얻습니다"), host.Show());
				Player.Click("CRobotCollectionItem.OnClick_SetEffectOpen");
				// The set effect's first line turns green once the parts owned meet it.
				Assert.Equal(UnityEngine.Color.green, robot.mpRobotSetEffectPanel.effectText[0].color);
			}
		}
	}
}
