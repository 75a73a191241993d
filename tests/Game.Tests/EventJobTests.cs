/*
 * Tests drive the event form, roulette, ad videos, coupon draws, coupon countdowns, coupon codes,
 * offerwall, sharing and settings screens through GameHost and the Player helper. Each test opens
 * a fresh GameHost in a using block and brings a new guest to the lobby with NewGuestToLobby. It
 * then clicks handlers by name and polls visible texts, client answers or the server's World until
 * the expected state appears. Some tests change the server's clock and tables, or a process
 * environment variable, before or during their clicks. The failure message of each RunUntil
 * assertion is host.Show().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON.MiniGames;
using UnityEngine;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>Event details, roulette, coupons, videos, offerwall, sharing, settings.</summary>
	public class EventJobTests
	{
		/// <summary>
		/// Steps frames until one visible text equals the given text exactly (an element match, not
		/// a substring search) and returns false if the seconds run out.
		/// </summary>
		static bool Shows(string text, float seconds = 10f)
		{
			return Player.RunUntil(() => Player.VisibleTexts().Contains(text), seconds);
		}

		static int Coupons
		{
			// Read from the client's stored login answer, so it counts only what the client has
			// received from the server so far.
			get { return CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon; }
		}

		/// <summary>Fills the event form and sends it through the confirmation panel.</summary>
		static void SendEventData(string phone, string email)
		{
			// Both fields and the toggle are filled before ChkToggle; the confirmation panel's OK
			// button then sends all of them together.
			Player.Enter("CEventData.inputPhone", phone);
			Player.Enter("CEventData.inputEmail", email);
			Player.Enter("CEventData.mpToggle", "true");
			Player.Click("CEventData.ChkToggle");
			Player.Click("CDataChkPanel.OnClickbtn_DataOk");
		}

		/// <summary>One coupon through a finished Unity Ads video on the roulette screen.</summary>
		static void CouponFromUnityAds()
		{
			// The count is taken before the click so the wait is for exactly one more coupon; the
			// message panel is then closed so later clicks reach the screen below it.
			int before = Coupons;
			Player.Click("UnityAdsManager.ShowAds");
			Assert.True(Player.RunUntil(() => Coupons == before + 1, 10f), Player.Show());
			Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
		}

		[Fact]
		public void EventDetailsAreCheckedAndStored()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickBtn_DataOpen");
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventData>() != null, 10f), host.Show());
				// The email has no '@' part, so the form is expected to stop at the email-format
				// error and not send anything.
				SendEventData("010-1234-5678", "alice.mail");
				Assert.True(Shows("이메일을 형식을 확인해 주세요."), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");

				// Only the email is corrected; the phone typed earlier stays in its field, and
				// EventEnter sends the form again.
				Player.Enter("CEventData.inputEmail", "alice@mail.com");
				Player.Click("MainManager.EventEnter");
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventData>() == null, 10f), host.Show());
				Player.Click("MainManager.OnClickBtn_DataOpen");
				// The stored phone comes back without dashes ("010-1234-5678" is shown as
				// "01012345678"), and once it is stored its field can no longer be edited.
				Assert.True(Shows("01012345678"), host.Show());
				Assert.Equal("alice@mail.com", CGamePlayerMgr.GetInst().mEventDataAns.result.email);
				Assert.False(GameHost.Active<CEventData>().inputPhone.interactable);
			}
		}

		[Fact]
		public void RouletteRefusesWithoutCouponsAndStopsOnTheAnsweredPrize()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.MiniGameOpen");
				CMiniGame game = GameHost.Active<CMiniGame>();
				// The screen is ready once all four prizes of the wheel have arrived.
				Assert.True(Player.RunUntil(() => game.mpDICReward != null && game.mpDICReward.Count == 4, 10f), host.Show());
				Assert.EndsWith("분", game.mpEventTime.text);

				// With no coupons, Start raises a warning panel; after Ignore the spin is expected
				// to be refused for lack of coupons.
				Player.Click("MiniGame_Controller.OnClickBtn_Start");
				Player.Click("CWarningPanel.OnClickBtn_Ignore");
				Assert.True(Shows("쿠폰이 부족합니다."), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");

				CouponFromUnityAds();
				Player.Click("MiniGame_Controller.OnClickBtn_Start");
				PrizeWheel wheel = game.mpPrizeWheel;
				Assert.True(Player.RunUntil(() => wheel.rewardPanel.activeSelf || wheel.rewardPanel2.activeSelf, 10f), host.Show());
				// The wheel stops at the prize's angle: exactly one prize's mAngle must lie within
				// 0.01 of the final z rotation, and Single throws if none or several match.
				float angle = game.mpMiniGame_Controller.Wheelimage.transform.localEulerAngles.z;
				PrizeWheel_Reward won = game.mpDICReward.Values.Single(r => Math.Abs(r.mAngle - angle) < 0.01f);
				// "winner" prizes are shown on the second reward panel, all others on the first.
				Assert.Equal(won.mpItemText.text, won.mType == "winner" ? wheel.mpRewardText2.text : wheel.mpRewardText.text);
				Assert.Equal(Coupons.ToString(), game.mpCouponText.text);

				Player.Click("PrizeWheel.OnClickBtn_RewardClose");
				Player.Click("CMiniGame.TutorialOpen");
				Assert.True(game.mpTutorialMiniGame.activeSelf);
				Player.Click("CMiniGame.TutorialClose");
				Player.Click("MainManager.MiniGameClose");
				Assert.True(Player.RunUntil(() => GameHost.Active<CMiniGame>() == null, 5f), host.Show());
			}
		}

		[Fact]
		public void VideosGiveCouponsOnceEach()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.MiniGameOpen");
				Player.Wait(2f);
				Player.Click("CMiniGame.OnClickBtn_CAdvertisingMoldOpen");
				Assert.True(Player.RunUntil(() => GameHost.Active<CAdvertisingBtn>() != null, 10f), host.Show());
				Player.Click("CAdvertisingBtn.OnClickBtn_AdvertisingBtn");
				// The video view's confirm button can take longer to appear, so the wait is 20
				// seconds.
				Assert.True(Shows("확 인", 20f), host.Show());
				Player.Click("CAdvertisingView.OnEventVideoRewardReq");
				Assert.True(Shows("쿠폰이 지급되었습니다."), host.Show());
				Assert.Equal(1, Coupons);
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				Player.Wait(1f);

				// After the one video above, the banner source is expected to report that every
				// available video has been watched.
				Player.Click("EwAdsBannerManager.OnClickBtn_Banner");
				Assert.True(Shows("시청 가능한 광고를 모두 시청하셨습니다."), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");

				// While ADS_RESULT is "Failed" the Unity Ads path is expected to show its failure
				// message; finally clears the variable even if an assertion throws, so the next
				// coupon and later tests run without it.
				Environment.SetEnvironmentVariable("ADS_RESULT", "Failed");
				try
				{
					Player.Click("UnityAdsManager.ShowAds");
					Assert.True(Shows("네트워크 상태가 불안정하거나\n금일 광고 시청 횟수가 초과되었습니다."), host.Show());
					Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				}
				finally
				{
					Environment.SetEnvironmentVariable("ADS_RESULT", null);
				}
				CouponFromUnityAds();
				// One coupon from the video plus one from Unity Ads gives "2".
				Assert.Equal("2", GameHost.Active<CMiniGame>().mpCouponText.text);
			}
		}

		[Fact]
		public void CouponDrawTakesACouponAndRefusesWithoutOne()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickBtn_DataOpen");
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventData>() != null, 10f), host.Show());
				// The event details are stored and a single coupon is earned first, so the draw
				// starts with exactly one coupon.
				SendEventData("01012345678", "alice@mail.com");
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventData>() == null, 10f), host.Show());
				Player.Click("MainManager.MiniGameOpen");
				Player.Wait(2f);
				CouponFromUnityAds();
				Player.Click("MainManager.MiniGameClose");
				Player.Wait(1f);

				Player.Click("CEventMainUIMold.SetEvent");
				Player.Click("CEventSubmitPanel.SetType", "0");
				Player.Click("CEventSubmitPanel.Open");
				Player.Click("CEventSubmitPanel.OnClickBtn_EventSubmit");
				Assert.True(Shows("응모 완료"), host.Show());
				// The first entry spends that coupon, so the remaining count reads "0 개".
				Assert.Contains("0 개", Player.VisibleTexts());
				Player.Click("CEventResultPanel.OnClickBtn_EventResult");

				Player.Click("CEventSubmitPanel.SetType", "0");
				Player.Click("CEventSubmitPanel.Open");
				Player.Click("CEventSubmitPanel.OnClickBtn_EventSubmit");
				// The second entry, with no coupon left, is expected to be refused.
				Assert.True(Shows("쿠폰이 부족합니다."), host.Show());
			}
		}

		[Fact]
		public void CouponCountdownsAskAgainWhenTheyReachZero()
		{
			using (GameHost host = new GameHost())
			{
				// the main and the special coupon events end together, three seconds after the login
				GameServer.World world = host.Server.World;
				// The event ends seven days after the world started and the clock is set three
				// seconds before that end, so the countdowns shown at login reach zero within a
				// few seconds.
				DateTime end = world.Started.AddDays(7);
				world.Tables["couponEvent"]["days"] = 7;
				world.Clock = () => end.AddSeconds(-3);
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickBtn_DataOpen");
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventData>() != null, 10f), host.Show());
				Player.Click("MainManager.EventPanelClose");
				Player.Click("CEventMainUIMold.SetEvent");
				CSpecialCouPonPanel special = GameHost.Active<CSpecialCouPonPanel>();
				Assert.NotNull(special);

				// at zero both ask again: the special event is over, the main one runs a day more
				world.Tables["couponEvent"]["days"] = 8;
				world.Clock = () => end.AddSeconds(1);
				Player.Wait(5f);
				Assert.False(special.gameObject.activeSelf, host.Show());
				Assert.StartsWith("23시간 59분", GameHost.Active<CMainCouPonPanel>().EventTimeText.text);
			}
		}

		[Fact]
		public void CouponCodeRewardGoesToTheMailbox()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.OnClickBtn_Rate");
				Player.Click("CGameInfo.OnClickbtn_Coupon");
				Player.Enter("CCouponMold.mpCouponText", "NOPE123");
				Player.Click("CCouponMold.OnClickBtn_reward");
				// An unknown code shows an error and leaves the coupon window open.
				Assert.True(Shows("잘못된 번호 입니다."), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");

				// A reference is kept because the window closes on success, and its mpCouponOk is
				// still checked afterwards.
				CCouponMold mold = GameHost.Active<CCouponMold>();
				Player.Enter("CCouponMold.mpCouponText", "WELCOME2026");
				Player.Click("CCouponMold.OnClickBtn_reward");
				Assert.True(Player.RunUntil(() => mold.mpCouponOk.activeSelf, 10f), host.Show());
				Assert.Null(GameHost.Active<CCouponMold>());
				Assert.True(MainManager.main.mpMessageBtn.mpNewPanel.activeSelf);
				// The member is looked up on the server by the id in the login answer; the reward
				// must arrive as a gift carrying the code as its explanation and an amount of
				// 2000.
				GameServer.Member me = host.Server.World.Members[CGamePlayerMgr.GetInst().mLoginAns.result.info.id];
				Assert.Contains(me.Gifts, g => g.Explain == "WELCOME2026" && g.Amount == 2000);
			}
		}

		[Fact]
		public void OfferwallAnswersComeBackThroughTheConnectors()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				// The test clears this list and then polls it for new lines, so it is the same
				// list that keeps receiving the client's printed lines; lines checked after a
				// click come only from that click.
				List<string> lines = host.Printed;
				// The login has already printed setUserId with the member's id, which is why the
				// list is cleared only after this check.
				Assert.Contains(lines, l => l.Contains("setUserId(" + CGamePlayerMgr.GetInst().mLoginAns.result.info.id + ")"));
				lines.Clear();
				Player.Click("OfferWallManager.Button_OpenOfferWall");
				Assert.True(Player.RunUntil(() => lines.Any(l => l.Contains("getClientPendingRewardItems")), 5f), string.Join("\n", lines));
				Assert.Contains(lines, l => l.Contains("openOfferwall"));
			}
		}

		[Fact]
		public void SharingPrintsTheShareTextAndTheFacebookLink()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				List<string> lines = host.Printed;
				lines.Clear();
				Player.Click("GeneralSharing.AndroidShare");
				// The share text is checked against the url held by the GeneralSharing component
				// that handled the click.
				string url = GameHost.Active<GeneralSharing>().url;
				Assert.Contains(lines, l => l.Contains("putExtra") && l.Contains(url));
				Assert.Contains(lines, l => l.Contains("startActivity"));

				Player.Click("CWinListMold.OnClickbtn_FeedShare");
				Player.Wait(0.5f);
				int id = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
				// The feed-share link is expected to carry zone z1 and the player's id.
				Assert.Contains(lines, l => l.Contains("FeedShare") && l.Contains("/terms/winner?zone=z1&pid=" + id));
			}
		}

		[Fact]
		public void SettingsToggleAndKeepTheirChoices()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				List<string> lines = host.Printed;
				lines.Clear();
				Player.Click("MainManager.ClickOption");
				Assert.True(MainManager.main.optionMenu.activeSelf);
				Player.Click("MainManager.OnClickBtn_Rate");
				CGameInfo info = GameHost.Active<CGameInfo>();
				// The current off-indicators are recorded so the wait can check that each click
				// flipped its own indicator.
				bool pushOff = info.mpPushOff.gameObject.activeSelf, inviteOff = info.mpInviteOff.gameObject.activeSelf;
				Player.Click("CGameInfo.OnClickBtn_Push");
				Player.Click("CGameInfo.OnClickBtn_Invite");
				Assert.True(Player.RunUntil(() => info.mpPushOff.gameObject.activeSelf != pushOff && info.mpInviteOff.gameObject.activeSelf != inviteOff, 10f), host.Show());

				Player.Click("CGameInfo.OnClickBtn_CafeMove");
				Assert.Contains(lines, l => l.Contains("/terms/cafe"));
				Player.Click("CGameInfo.OnClickBtn_PlayEXView");
				Assert.Equal(0, GameHost.Active<TutorialManager>().currentPageNum);
				Player.Click("TutorialManager.Next");
				Assert.Equal(1, GameHost.Active<TutorialManager>().currentPageNum);
				Player.Click("TutorialManager.Close");

				Player.Click("SoundController.SoundOnOff");
				Player.Click("MusicController.MusicOnOff");
				// After one click each, both settings are saved as 1 and both audio sources are
				// muted; a second sound click unmutes the sound again.
				Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
				Assert.Equal(1, PlayerPrefs.GetInt("MUSIC"));
				Assert.True(SoundController.Sound.audiosource.mute);
				Assert.True(MusicController.Music.audiosource.mute);
				Player.Click("SoundController.SoundOnOff");
				Assert.False(SoundController.Sound.audiosource.mute);
			}
		}
	}
}
