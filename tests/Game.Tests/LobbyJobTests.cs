using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>The lobby (entry pop-ups, daily check, status, notices, missions, mailbox).</summary>
	public class LobbyJobTests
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

		/// <summary>
		/// Job 1: the login's event pop-up comes first (its link opens the page, "not today" hides it),
		/// then the patch notice, then the chain goes on to the notice window.
		/// </summary>
		[Fact]
		public void EnteringTheLobbyShowsTheEventPopupThenThePatchNotice()
		{
			using (GameHost host = new GameHost())
			{
				List<string> lines = host.Printed;
				lines.Clear();
				host.NewGuestToLobby("Amy");
				Assert.NotNull(GameHost.Active<CEventPopupPanel>());
				Assert.Null(GameHost.Active<CFirstPatchMold>());
				Player.Click("CEventPopupPanel.OnClickbtn_url");
				Assert.Contains(lines, l => l.StartsWith("[OpenURL] ") && l.EndsWith("/terms/event"));
				Player.Click("CEventPopupPanel.OnClickbtn_TodayClose");
				Assert.True(Player.RunUntil(() => GameHost.Active<CFirstPatchMold>() != null, 5f), host.Show());
				Assert.True(Shows("1.0 업데이트 안내"), host.Show());
				Player.Click("CFirstPatchMold.Close");
				Assert.True(Player.RunUntil(() => GameHost.Active<CNoticeEventMold>() != null && GameHost.Active<CFirstPatchMold>() == null, 5f), host.Show());

				// the next start the same day: the pop-up hidden for today and the patch notice seen
				host.SwitchPlayer(null);
				host.BackToLobby();
				Player.Wait(1f);
				Assert.Null(GameHost.Active<CEventPopupPanel>());
				Assert.Null(GameHost.Active<CFirstPatchMold>());
			}
		}

		/// <summary>A pop-up closed without "not today" comes back on the next start.</summary>
		[Fact]
		public void APopupClosedPlainlyComesBackNextStart()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Ben");
				Player.Click("CEventPopupPanel.OnClickbtn_Close");
				Assert.True(Player.RunUntil(() => GameHost.Active<CEventPopupPanel>() == null, 2f), host.Show());
				host.SwitchPlayer(null);
				host.BackToLobby();
				Assert.NotNull(GameHost.Active<CEventPopupPanel>());
			}
		}

		/// <summary>
		/// Job 2: the first login of a day stamps day 1 and pays its reward (coins), the check-in
		/// reopens without paying again, and the next day's login advances to day 2 (a heart).
		/// </summary>
		[Fact]
		public void DailyCheckInPaysOncePerDayAndAdvances()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Cleo");
				Player.Click("CEventPopupPanel.OnClickbtn_TodayClose");
				Player.Wait(0.5f);
				Player.Click("CFirstPatchMold.Close");
				host.SwitchPlayer(null);
				host.BackToLobby();
				Assert.Equal(1, CGamePlayerMgr.GetInst().mLoginAns.result.day);
				Assert.True(Player.RunUntil(() => GameHost.Active<CDayItemGetMold>() != null, 5f), host.Show());
				Assert.True(Shows("x500") && Shows("코인 500") && Shows("3,500"), host.Show());
				Player.Click("CDayItemGetMold.OnClickBtn_Close");
				Player.Click("MainManager.DailyCheckClose");
				Player.Wait(1f);
				Assert.Null(GameHost.Active<CDailyCheck>());

				Player.Click("MainManager.DailyCheckOpen");
				Player.Wait(3f);
				Assert.NotNull(GameHost.Active<CDailyCheck>());
				Assert.Null(GameHost.Active<CDayItemGetMold>());
				Assert.Equal(3500, Me(host, "Cleo").Coin);

				// a day later
				DateTime tomorrow = DateTime.UtcNow.AddDays(1);
				host.Server.World.Clock = () => tomorrow;
				host.SwitchPlayer(null);
				host.BackToLobby();
				Assert.Equal(2, CGamePlayerMgr.GetInst().mLoginAns.result.day);
				Assert.True(Player.RunUntil(() => GameHost.Active<CDayItemGetMold>() != null, 5f), host.Show());
				Assert.True(Shows("x1"), host.Show());
			}
		}

		/// <summary>
		/// Job 3: hearts, MAX badge, coins and gems in the top bar, the mailbox badge for the welcome
		/// gift; with hearts short the refill countdown replaces the MAX badge.
		/// </summary>
		[Fact]
		public void TheTopBarShowsHeartsMoneyAndBadges()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Dora");
				MainManager main = MainManager.main;
				Assert.Equal("5", main.heart.text);
				Assert.True(main.heartMax.gameObject.activeInHierarchy);
				Assert.False(main.heartTime.gameObject.activeInHierarchy);
				Assert.Equal("3,000", main.gold.text);
				Assert.Equal("50", main.cash.text);
				Assert.True(main.mpMessageBtn.mpNewPanel.activeSelf);
				Assert.False(main.mpMissionBtn.mpNewPanel.activeSelf);

				Member me = Me(host, "Dora");
				lock (host.Server.World.Lock)
				{
					me.Hp = 3;
					me.HpSince = host.Server.World.Now;
				}
				main.setMoney();
				Assert.True(Player.RunUntil(() => main.heartTime.gameObject.activeInHierarchy, 5f), host.Show());
				Player.Wait(2f);
				Assert.Equal("3", main.heart.text);
				Assert.False(main.heartMax.gameObject.activeInHierarchy);
				Assert.Matches(@"^\d\d : \d\d$", main.heartTime.text);
			}
		}

		/// <summary>
		/// Job 4: the notice window opens on the patch tab (login data), the event tab lists
		/// notice.list, links open, an event-pop-up notice opens its pop-up, "not today" keeps the
		/// window away on the next start.
		/// </summary>
		[Fact]
		public void NoticesShowPatchAndEventTabs()
		{
			using (GameHost host = new GameHost())
			{
				List<string> lines = host.Printed;
				lines.Clear();
				host.NewGuestToLobby("Eve");
				Player.Click("CEventPopupPanel.OnClickbtn_TodayClose");
				Player.Wait(0.5f);
				Player.Click("CFirstPatchMold.Close");
				Player.Wait(1f);
				Player.Click("MainManager.NoticeOpen");
				Player.Wait(0.5f);
				Assert.Equal(0f, MainManager.main.NoticePanel.transform.position.x, 2);
				Assert.True(Shows("2026-12-01") && Shows("<color=#67FF2BFF>새 스테이지가 추가되었습니다</color>"), host.Show());
				Player.Click("CPatchContent.OnClickBtn_Link");
				Assert.Contains("[OpenURL] " + host.Server.Url + "/terms/patch1", lines);

				Player.Click("CNoticeEventMold.OnClickBtn_NoticeEvent");
				Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<CEventContent>() != null, 5f), host.Show());
				Player.Click("CEventContent.OnClickBtn_Link");
				Assert.Contains("[OpenURL] " + host.Server.Url + "/terms/notice1", lines);
				CEventContent popupRow = MainManager.main.mpNoticeEventMold.mpNoticeEventContent.GetComponentsInChildren<CEventContent>().First(r => r.id == 2);
				popupRow.OnClickBtn_Link();
				Assert.NotNull(GameHost.Active<CEventPopupPanel>());
				Player.Click("CEventPopupPanel.OnClickbtn_Close");

				Player.Click("CNoticeEventMold.OnClickBtn_ToDayEnd");
				Assert.True(Player.RunUntil(() => GameHost.Active<CNoticeEventMold>() == null, 3f), host.Show());
				// the next starts the same day (the first pays the daily check): the window stays out of view
				host.SwitchPlayer(null);
				host.BackToLobby();
				host.SwitchPlayer(null);
				host.BackToLobby();
				Player.Wait(2f);
				Assert.Equal(-7.2f, MainManager.main.NoticePanel.transform.position.x, 2);
			}
		}

		/// <summary>
		/// Job 5: daily, weekly and event tabs with progress, prize and countdown; the event mission's
		/// "go" takes the player to the stage map.
		/// </summary>
		[Fact]
		public void MissionsShowTheTabsAndGoWhereTheySay()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Finn");
				Player.Click("MainManager.MissionOpen");
				Assert.True(Player.RunUntil(() => Shows("게임 3판 하기") && Shows("0/3"), 5f), host.Show());
				Player.Click("CEventMissionMold.OnClickBtn_WeeklyMission");
				Assert.True(Player.RunUntil(() => Shows("스테이지 10번 깨기") && Shows("0/10"), 5f), host.Show());
				Assert.False(Shows("게임 3판 하기"));
				Player.Click("CEventMissionMold.OnClickBtn_MonthlyMission");
				Assert.True(Player.RunUntil(() => Shows("별 5개 모으기") && Shows("0/5") && Shows("보석 5개"), 5f), host.Show());
				Assert.Contains(Player.VisibleTexts(), t => t.StartsWith("13일 ") || t.StartsWith("14일 "));

				Player.Click("CEventMissionContent.OnClick_Btn");
				Assert.True(host.RunUntilScene("MapSelectScene", 20f), host.Show());
			}
		}

		/// <summary>Tapping the event tab twice before the answer sends one request: one row, not two.</summary>
		[Fact]
		public void AQuickSecondTapOnTheEventTabMakesNoSecondRow()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Gus");
				Player.Click("MainManager.MissionOpen");
				Player.Wait(1f);
				Player.Click("CEventMissionMold.OnClickBtn_MonthlyMission");
				Player.Click("CEventMissionMold.OnClickBtn_MonthlyMission");
				Assert.True(Player.RunUntil(() => Shows("별 5개 모으기"), 5f), host.Show());
				Player.Wait(1f);
				Assert.Single(MainManager.main.mpEventMissionMold.mpEventMissionContent_Main.mpEventMissionContent_Sub.GetComponentsInChildren<CEventMissionContent>());
			}
		}

		/// <summary>
		/// Job 6: gifts claimed one by one and all at once reach the top bar, characters and skills;
		/// friend messages are listed, deleted one and all; the sort order toggles.
		/// </summary>
		[Fact]
		public void TheMailboxPaysGiftsAndClearsMessages()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Hana");
				Member me = Me(host, "Hana");
				lock (host.Server.World.Lock)
				{
					host.Server.World.AddGift(me, "보석 선물", "보석", "gt_cashPointFree", 0, 20);
					host.Server.World.AddGift(me, "캐릭터 선물", "하니", "gt_character", 1003, 1);
					host.Server.World.AddGift(me, "스킬 선물", "스킬", "gt_skill", 2003, 2);
					host.Server.World.AddNote(me, "하트 선물|Ivy님이 하트를 보냈습니다.");
					host.Server.World.AddNote(me, "하트 선물|Jay님이 하트를 보냈습니다.");
				}
				Player.Click("MainManager.MessageOpen");
				Assert.True(Player.RunUntil(() => Shows("환영 선물") && Shows("스킬 선물"), 5f), host.Show());
				Assert.Equal("최근받은 순", MainManager.main.mpMessageMold.mpSortBtnText.text);

				Player.Click("CMessage.OnClickBtn_Message");		// the first row: the welcome coins
				Assert.True(Player.RunUntil(() => Shows("4,000") && !Shows("환영 선물"), 5f), host.Show());
				Player.Click("CMessageMold.OnClickBtn_Sort");
				Assert.Equal("남은시간 순", MainManager.main.mpMessageMold.mpSortBtnText.text);
				Player.Click("CMessageMold.OnClickBtn_GetAll");
				Assert.True(Player.RunUntil(() => Shows("70") && !Shows("스킬 선물"), 5f), host.Show());
				Assert.True(CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(1003));
				Assert.Contains(CGamePlayerMgr.GetInst().mLoginAns.result.characterList, c => c.kindId == 1003);
				Assert.True(CGamePlayerMgr.GetInst().mDICSkill.ContainsKey(2003));

				Player.Click("CMessageMold.OnClickBtn_Message");
				Assert.True(Player.RunUntil(() => Shows("Ivy님이 하트를 보냈습니다.") && Shows("Jay님이 하트를 보냈습니다."), 5f), host.Show());
				Player.Click("CMessage2.OnClickBtn_Message");
				Assert.True(Player.RunUntil(() => MainManager.main.mpMessageMold.mpMessage2Content.GetComponentsInChildren<CMessage2>().Length == 1, 5f), host.Show());
				Player.Click("CMessageMold.OnClickBtn_DelAll");
				Assert.True(Player.RunUntil(() => MainManager.main.mpMessageMold.mpMessage2Content.GetComponentsInChildren<CMessage2>().Length == 0, 5f), host.Show());
				lock (host.Server.World.Lock)
				{
					Assert.Empty(me.Notes);
					Assert.Empty(me.Gifts);
				}
			}
		}

		/// <summary>A gift whose time ran out while the mailbox was open gets the game's message and leaves the list.</summary>
		[Fact]
		public void AnExpiredGiftGetsTheGamesMessage()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Ivan");
				Player.Click("MainManager.MessageOpen");
				Assert.True(Player.RunUntil(() => Shows("환영 선물"), 5f), host.Show());
				Member me = Me(host, "Ivan");
				lock (host.Server.World.Lock)
				{
					me.Gifts[0].Expires = host.Server.World.Now.AddSeconds(-1);
				}
				Player.Click("CMessage.OnClickBtn_Message");
				Assert.True(Player.RunUntil(() => Shows("기간이 지난 메시지 입니다."), 5f), host.Show());
				Assert.False(Shows("환영 선물"));
				Assert.Equal("3,000", MainManager.main.gold.text);
			}
		}
	}
}
