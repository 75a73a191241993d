/*
 * Covers first start, terms, guest and Facebook login, linking, restore, deletion, the back key, a
 * login on another phone and recovery after the server drops. Checks go to screens, PlayerPrefs
 * and the server-side Member records of GameHost. ToTerms and ToLoginChoice are chained setup:
 * ToLoginChoice runs ToTerms, then accepts the terms and presses start, so a test starts from
 * whichever depth it needs. Tests that act as another phone or restart the game call SwitchPlayer
 * before the next start. The Facebook user is set through the FB_USER environment variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using UnityEngine;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>First start, login and account.</summary>
	public class LoginJobTests
	{
		/// <summary>
		/// Entries are separated by ';', each "id:name"; the first is the signed-in user and the
		/// rest are friends. Here Bob Kim is 9001, and 9002 and 9003 become the friend ids
		/// "9002,9003".
		/// </summary>
		const string FacebookUser = "9001:Bob Kim;9002:Carol;9003:Dan";

		/// <summary>A first start up to the terms: the download confirmed, the maps loaded.</summary>
		static void ToTerms(GameHost host)
		{
			// The download panel may take up to 30 seconds and the terms up to 60 after OK, since
			// the maps are loaded in between.
			host.Start();
			Assert.True(Player.RunUntil(() => GameHost.Active<CAssetBundlePanel>() != null, 30f), "no download panel:\n" + host.Show());
			Player.Click("CAssetBundlePanel.OnClickBtn_Ok");
			Assert.True(Player.RunUntil(() => GameHost.Active<CFirstConfirmMold>() != null, 60f), "no terms:\n" + host.Show());
		}

		/// <summary>The terms ticked and confirmed, the start button pressed: the login choice.</summary>
		static void ToLoginChoice(GameHost host)
		{
			ToTerms(host);
			// The toggle is set and FirstConfirmChange applied before Confirm; the one-second wait
			// lets the start button appear before TouchToStart.
			Player.Enter("CFirstConfirmMold.mpFirstConfirmToggle", "true");
			Player.Click("CFirstConfirmMold.FirstConfirmChange");
			Player.Click("CFirstConfirmMold.OnClickBtn_Confirm");
			Player.Wait(1f);
			Player.Click("LoginManager.TouchToStart");
			Assert.True(Player.RunUntil(() => GameHost.Active<CLoginMold>() != null, 10f), "no login choice:\n" + host.Show());
		}

		/// <summary>
		/// Checks the visible texts once, with an exact match and no waiting; callers that need to
		/// wait wrap it in RunUntil.
		/// </summary>
		static bool Shows(string text)
		{
			return Player.VisibleTexts().Contains(text);
		}

		static GameServer.Member Member(GameHost host, string nickName)
		{
			// Returns null for a nickname with no member, which the deletion test relies on.
			return host.Server.World.ByNick(nickName);
		}

		[Fact]
		public void TermsMustBeTickedBeforeTheStartButtonAppears()
		{
			using (GameHost host = new GameHost())
			{
				// Cleared before the first start, so the OpenURL line can only come from the
				// detail view button.
				List<string> lines = host.Printed;
				lines.Clear();
				ToTerms(host);
				Player.Click("CFirstConfirmMold.OnClickBtn_DetailView");
				// The detail view opens the terms page on the test server's own url.
				Assert.Contains(lines, l => l.Contains("OpenURL") && l.Contains(host.Server.Url + "/terms/terms"));

				// Confirm without the tick: the terms stay, no start button.
				Player.Click("CFirstConfirmMold.OnClickBtn_Confirm");
				Player.Wait(1f);
				Assert.NotNull(GameHost.Active<CFirstConfirmMold>());
				Assert.Null(GameHost.Active<CStartButton>());

				// Only after the tick and FirstConfirmChange does Confirm close the terms and show
				// the start button.
				Player.Enter("CFirstConfirmMold.mpFirstConfirmToggle", "true");
				Player.Click("CFirstConfirmMold.FirstConfirmChange");
				Player.Click("CFirstConfirmMold.OnClickBtn_Confirm");
				Player.Wait(1f);
				Assert.Null(GameHost.Active<CFirstConfirmMold>());
				Assert.NotNull(GameHost.Active<CStartButton>());
			}
		}

		[Fact]
		public void NewGuestPicksANicknameAndReachesTheLobby()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Assert.Equal("Alice", CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName);
				// Reaching the lobby means the Main scene is among the active scenes.
				Assert.Contains("Main", Player.ActiveScenes);
			}
		}

		[Fact]
		public void ANicknameAlreadyTakenIsRefused()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				// A different player runs through the full first start and picks the nickname
				// already held by Alice.
				host.SwitchPlayer("second");
				ToLoginChoice(host);
				Player.Click("CLoginMold.OnClickBtn_GuestLogin");
				Assert.True(Player.RunUntil(() => GameHost.Active<CNameCreateMold>() != null, 10f), "no nickname screen:\n" + host.Show());
				Player.Enter("CNameCreateMold.mpNameInputField", "Alice");
				Player.Click("CNameCreateMold.OnClickBtn_Nick");
				// The duplicate is refused by message: no select panel opens, and the name screen
				// stays for another try.
				Assert.True(Player.RunUntil(() => Shows("닉네임이 중복 되었습니다."), 10f), host.Show());
				Assert.Null(GameHost.Active<CNameCreateSelectPanel>());
				Assert.NotNull(GameHost.Active<CNameCreateMold>());
			}
		}

		[Fact]
		public void AReturningGuestLogsInBySelfAndSendsThePendingSave()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Ret");
				// The game closed while a stage save was unsent: its plain copy stays in "SaveData", and
				// a skill used after it in "skill".
				host.SwitchPlayer(null);
				// Built as a stage 1 clear with score 1500 and stored as JSON under "SaveData", as
				// if the game had closed before sending it.
				GameSaveReq pending = new GameSaveReq();
				pending.stage = 1;
				pending.isClear = 1;
				pending.score = 1500;
				PlayerPrefs.SetString("SaveData", JsonUtility.ToJson(pending));
				// Skill 2001 with count 1. A new guest holds 3, so after sending, the server has 3
				// - 1 = 2, as checked below.
				PlayerPrefs.SetString("skill", "2001,1,");
				host.Start();
				// Knowing the guest, the game logs in by itself with the guest welcome text, with
				// no login choice shown.
				Assert.True(Player.RunUntil(() => Shows("환영합니다. \n 게스트로 로그인 됩니다."), 60f), host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<CStartButton>() != null, 10f), "no start button:\n" + host.Show());
				// Both keys are emptied once the pending save and skill use reach the server.
				Assert.Equal(string.Empty, PlayerPrefs.GetString("SaveData"));
				Assert.Equal(string.Empty, PlayerPrefs.GetString("skill"));
				// Stage 1's score lands at index 0 of the member's scores.
				Assert.Equal(1500, Member(host, "Ret").Score[0]);
				Assert.Equal(2, Member(host, "Ret").Skills[2001]);
				Player.Click("LoginManager.TouchToStart");
				Assert.True(host.RunUntilScene("Main", 30f), host.Show());
			}
		}

		[Fact]
		public void FacebookLoginGreetsTheUserAndSendsTheFriends()
		{
			using (GameHost host = new GameHost())
			{
				// The first phone makes the account with a nickname; a second phone finds it by the
				// Facebook id and logs in with the friends.
				host.NewFacebookUserToLobby(FacebookUser, "Bob");
				// The second phone starts fresh and logs in through Facebook only; FB_USER is set
				// before the login choice is reached.
				host.SwitchPlayer("phone2");
				Environment.SetEnvironmentVariable("FB_USER", FacebookUser);
				ToLoginChoice(host);
				Player.Click("CLoginMold.OnClickBtn_facebookLogin");
				Assert.True(Player.RunUntil(() => Shows("Bob Kim 님 환영합니다. \n 페이스북으로 로그인 됩니다."), 10f), host.Show());
				// The friends after the first entry are stored comma-joined on the member, and the
				// saved uuid starts with the user's id and an underscore.
				Assert.Equal("9002,9003", Member(host, "Bob").Fids);
				Assert.StartsWith("9001_", PlayerPrefs.GetString("uuid"));
			}
		}

		[Fact]
		public void FacebookLoginWithoutASignedInUserShowsTheFacebookError()
		{
			using (GameHost host = new GameHost())
			{
				// No FB_USER is set here, so the Facebook login reports its error and the login
				// choice stays open for another try.
				ToLoginChoice(host);
				Player.Click("CLoginMold.OnClickBtn_facebookLogin");
				Player.Wait(1f);
				Assert.True(Shows("페이스북 오류 입니다.\n 다시 요청해주세요."), host.Show());
				Assert.NotNull(GameHost.Active<CLoginMold>());
			}
		}

		[Fact]
		public void AGuestLinksToFacebookThenLogsOut()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Ann");
				// A single entry with no friends: id 9100, named Ann Lee.
				Environment.SetEnvironmentVariable("FB_USER", "9100:Ann Lee");
				Player.Click("MainManager.OnClickBtn_Rate");
				Player.Wait(1f);
				// Linking from the game info panel shows the Facebook welcome, reloads Main and
				// stores the id as the member's Fid.
				Player.Click("CGameInfo.OnClickBtn_IdChange");
				Assert.True(Player.RunUntil(() => Shows("Ann Lee 님 환영합니다. \n 페이스북으로 로그인 됩니다."), 10f), host.Show());
				Assert.True(host.RunUntilScene("Main", 30f), host.Show());
				Assert.Equal("9100", Member(host, "Ann").Fid);
				Assert.StartsWith("9100_", PlayerPrefs.GetString("uuid"));

				// The wait lets the reloaded lobby settle before the info panel is opened again.
				Player.Wait(2f);
				Player.Click("MainManager.OnClickBtn_Rate");
				Player.Wait(1f);
				Player.Click("CGameInfo.OnClickBtn_LogOut");
				// Logging out returns to Splash and logs Facebook out as well.
				Assert.True(host.RunUntilScene("Splash", 5f), host.Show());
				// Without a session nor a guest on this phone, the first start comes again.
				Assert.True(Player.RunUntil(() => GameHost.Active<CFirstConfirmMold>() != null, 60f), host.Show());
				Assert.False(Facebook.Unity.FB.IsLoggedIn);
			}
		}

		[Fact]
		public void DeletingTheAccountClearsThePrefsAndQuits()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Gone");
				Player.Click("MainManager.OnClickBtn_Rate");
				Player.Wait(1f);
				Player.Click("CGameInfo.DelPanelOpen");
				// Deleting requests quit, empties the stored udid and removes the member from the
				// server, so ByNick returns null.
				Player.Click("CGameInfo.OnClickBtn_UserDel");
				Assert.True(Player.RunUntil(() => Player.QuitRequested, 5f), host.Show());
				Assert.Equal(string.Empty, PlayerPrefs.GetString("udid"));
				Assert.Null(Member(host, "Gone"));
			}
		}

		[Fact]
		public void AGuestRestoresAnOlderGuestWithThePasswordFromTheMail()
		{
			using (GameHost host = new GameHost())
			{
				// The older guest left an e-mail on the event form.
				host.NewGuestToLobby("Oldie");
				// The event form is sent through EventEnter, which stores the e-mail on the member
				// that a later restore uses.
				Player.Click("MainManager.OnClickBtn_DataOpen");
				Player.Wait(1f);
				Player.Enter("CEventData.inputPhone", "01012345678");
				Player.Enter("CEventData.inputEmail", "oldie@example.com");
				Player.Click("MainManager.EventEnter");
				Player.Wait(1f);
				Assert.Equal("oldie@example.com", Member(host, "Oldie").Email);

				host.SwitchPlayer("newphone");
				host.NewGuestToLobby("Newbie");
				Player.Click("MainManager.OnClickBtn_Rate");
				Player.Wait(1f);
				// The restore button is hidden for the new guest, so the restore panel is opened
				// by calling CRestoreMold.Open.
				Assert.False(UnityEngine.Object.FindObjectOfType<CGameInfo>().restoreBtn.activeSelf);
				Player.Click("CRestoreMold.Open");
				// Entering one's own nickname is refused with its own message before any lookup of
				// another account.
				Player.Enter("CRestoreMold.mpNickNameText", "Newbie");	// one's own nickname
				Player.Click("CRestoreMold.OnClickBtn_Ok");
				Assert.True(Player.RunUntil(() => Shows("본인의 닉네임을 입력하셨습니다."), 5f), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				Player.Enter("CRestoreMold.mpNickNameText", "Oldie");
				Player.Click("CRestoreMold.OnClickBtn_Ok");
				Assert.True(Player.RunUntil(() => GameHost.Active<CRestoreMold2>() != null, 5f), host.Show());
				Assert.True(Shows("ol***@example.com"), host.Show());

				// A wrong password is refused with the mismatch message and leaves the panel open
				// for another try.
				Player.Enter("CRestoreMold2.mpPw", "000000");
				Player.Click("CRestoreMold2.OnClickBtn_Ok");
				Assert.True(Player.RunUntil(() => Shows("비밀번호가 일치하지 않습니다."), 5f), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				Player.Wait(0.5f);

				// With the server's stored password the restore succeeds, goes back to Splash and
				// logs in as the older guest.
				Player.Enter("CRestoreMold2.mpPw", Member(host, "Oldie").Pw);
				Player.Click("CRestoreMold2.OnClickBtn_Ok");
				Assert.True(host.RunUntilScene("Splash", 5f), host.Show());
				Assert.True(Player.RunUntil(() => Shows("환영합니다. \n 게스트로 로그인 됩니다."), 60f), host.Show());
				Assert.Equal("Oldie", CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName);
			}
		}

		[Fact]
		public void EscapeInTheLobbyAsksToLeaveAndExitQuits()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Esc");
				// The back key first closes what the lobby opened at entry, then asks to leave.
				for (int i = 0; i < 8 && GameHost.Active<CGameExitMold>() == null; i++)
				{
					Player.Key(KeyCode.Escape);
					Player.Wait(1f);
				}
				Assert.NotNull(GameHost.Active<CGameExitMold>());
				Player.Click("CGameExitMold.OnClickBtn_Exit");
				Assert.True(Player.QuitRequested);
			}
		}

		[Fact]
		public void ALoginElsewhereShowsTheLoggedInElsewherePopup()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Twice");
				// The same account logs in on another phone.
				using (HttpClient http = new HttpClient())
				{
					// Posts a user.login for this device's udid as the "data" form field, as a
					// second phone would, and blocks on the result.
					MultipartFormDataContent form = new MultipartFormDataContent();
					form.Add(new StringContent("{\"method\":\"user.login\",\"udid\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}"), "data");
					Assert.True(http.PostAsync(host.Server.Url + "/api", form).Result.IsSuccessStatusCode);
				}
				Player.Click("MainManager.OnClickBtn_Rate");
				Player.Wait(1f);
				// Any following request, here the push toggle, is answered with the logged in
				// elsewhere message; dismissing it requests quit.
				Player.Click("CGameInfo.OnClickBtn_Push");
				Assert.True(Player.RunUntil(() => Shows("다른 곳에서 동일한 계정으로 접속하였습니다."), 5f), host.Show());
				Player.Click("CErrorMsgMold.OnClickBtn_ErrorMsg");
				Assert.True(Player.QuitRequested);
			}
		}

		[Fact]
		public void TheServerLoadingErrorRetryStartsOverFromSplash()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Net");
				// The url is kept so a new server can be started on the same address after this
				// one is stopped.
				string url = host.Server.Url;
				// The next start, with the event-popup image no longer cached; the network drops at
				// the start button.
				host.SwitchPlayer(null);
				// Deleting the cache makes the next start fetch the event popup image again.
				Directory.Delete(Path.Combine(host.DataDir, "cache"), true);
				host.Start();
				Assert.True(Player.RunUntil(() => GameHost.Active<CStartButton>() != null, 60f), host.Show());
				// The server stops only once the start button is up, so TouchToStart is the
				// request that fails and brings the loading error panel.
				host.Server.Stop();
				Player.Click("LoginManager.TouchToStart");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPFServerLoadingErrorMold>() != null, 60f), host.Show());

				// A new server on the same url answers the retry, which goes back to Splash and
				// then reaches Login; disposing the handle ends it.
				using (GameServer.ServerHandle back = GameServer.Program.Start(url))
				{
					Player.Click("CPFServerLoadingErrorMold.OnClickBtn_ReTry");
					Assert.True(host.RunUntilScene("Splash", 5f), host.Show());
					Assert.True(host.RunUntilScene("Login", 60f), host.Show());
				}
			}
		}
	}
}
