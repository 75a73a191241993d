using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>Friends, rankings, winner lists, with two players on one server.</summary>
	public class SocialJobTests
	{
		/// <summary>
		/// Alice finds Bob by nickname and asks; Bob accepts, sees her in his list, sends her a heart
		/// (the button then waits out the cooldown), finds her named as a friend already, and removes her.
		/// </summary>
		[Fact]
		public void FriendsAskAcceptAndSendAHeart()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Bob");
				host.SwitchPlayer("alice");
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.FriendListOpen");
				Player.Click("CFriendsListMold.ClickEvent_FindList");
				Player.Wait(1f);
				Player.Enter("CFindFriendPanel.mpInputField", "Bob");
				Player.Click("CFindFriendPanel.SearchFriend");
				Assert.True(Player.RunUntil(() => GameHost.Active<CSearchFriendItem>() != null, 10f), host.Show());
				Player.Click("CSearchFriendItem.SendInvite");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("친구 신청을 보냈습니다."), 10f), host.Show());

				host.SwitchPlayer(null);
				host.BackToLobby();
				Player.Click("MainManager.FriendListOpen");
				Player.Click("CFriendsListMold.ClickEvent_RequestList");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPFrequestItem>() != null, 10f), host.Show());
				Player.Click("CPFrequestItem.InviteAccept");
				Player.Wait(1f);
				Player.Click("CFriendsListMold.ClickEvent_FriendList");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPFfriendItem>() != null, 10f), host.Show());
				CPFfriendItem row = GameHost.Active<CPFfriendItem>();
				Assert.Equal("Alice", row.charName.text);
				Assert.Contains("1/50", Player.VisibleTexts());

				Player.Click("CPFfriendItem.Click_SendHeart");
				Player.Click("CSendHeartInfoPanel.Click_confirm");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPFfriendItem>() != null && GameHost.Active<CPFfriendItem>() != row, 10f), host.Show());
				Assert.False(GameHost.Active<CPFfriendItem>().btn_Heart.interactable);

				Player.Click("CFriendsListMold.ClickEvent_FindList");
				Player.Enter("CFindFriendPanel.mpInputField", "Alice");
				Player.Click("CFindFriendPanel.SearchFriend");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("이미 친구리스트에 있습니다."), 10f), host.Show());

				Player.Click("CFriendsListMold.ClickEvent_FriendList");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPFfriendItem>() != null, 10f), host.Show());
				Player.Click("CPFfriendItem.Click_Delete");
				Player.Click("CDeleteInfoPanel.Click_confirm");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("친구 목록에 친구가 없습니다."), 10f), host.Show());
			}
		}

		/// <summary>The search tells no such player and yourself apart; a second request to the same player is refused; a rejected request leaves no friend.</summary>
		[Fact]
		public void FriendSearchMistakesAndARejectedRequest()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Bob");
				host.SwitchPlayer("alice");
				host.NewGuestToLobby("Alice");
				Player.Click("MainManager.FriendListOpen");
				Player.Click("CFriendsListMold.ClickEvent_FindList");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPFfindFriendItem>() != null, 10f), host.Show());
				Assert.Equal("Bob", GameHost.Active<CPFfindFriendItem>().charName.text);
				Search("Nobody");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("해당하는 유저가 없습니다."), 10f), host.Show());
				Search("Alice");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("자신의 닉네임을 입력했습니다."), 10f), host.Show());
				Player.Click("CPFfindFriendItem.SendInvite");
				Player.Wait(1f);
				Search("Bob");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("이미 신청을 보낸 유저입니다."), 10f), host.Show());

				host.SwitchPlayer(null);
				host.BackToLobby();
				Player.Click("MainManager.FriendListOpen");
				Player.Click("CFriendsListMold.ClickEvent_RequestList");
				Assert.True(Player.RunUntil(() => GameHost.Active<CPFrequestItem>() != null, 10f), host.Show());
				Player.Click("CPFrequestItem.InviteReject");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Contains("받은 친구 요청이 없습니다."), 10f), host.Show());
				Assert.Empty(host.Server.World.ByNick("Bob").Friends);
			}
		}

		/// <summary>The game ranking lists every player, and the player's own row below it.</summary>
		[Fact]
		public void GameRankingListsPlayersAndTheOwnRow()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Bob");
				host.SwitchPlayer("alice");
				host.NewGuestToLobby("Alice");
				Player.Click("CRankingMold.OnClickBtn_Rank");
				Assert.True(Player.RunUntil(() => GameHost.Active<CUserPanel>() != null && Player.VisibleTexts().Contains("Bob"), 10f), host.Show());
				CRankingMold mold = GameHost.Active<CRankingMold>();
				Assert.Equal("Alice", mold.mpMyRanking.mpUserNickText.text);
				Assert.Equal(2, mold.mpRanking.GetComponentsInChildren<CUserPanel>().Length);
			}
		}

		/// <summary>
		/// Ben and Ann, Facebook friends on the sign-in stand-in: Ann's friends' ranking lists both and
		/// her own row; her heart to Ben reaches his mailbox and locks his row; her invite from the
		/// friends screen goes to the sign-in service.
		/// </summary>
		[Fact]
		public void FacebookFriendsRankingHeartAndInvite()
		{
			using (GameHost host = new GameHost())
			{
				host.NewFacebookUserToLobby("fb200:Ben;fb100:Ann", "Ben");
				host.SwitchPlayer("ann");
				host.NewFacebookUserToLobby("fb100:Ann;fb200:Ben", "Ann");
				Player.Click("CRankingMold.OnClickBtn_FBRank");
				Assert.True(Player.RunUntil(() => GameHost.Active<CFBRanking>() != null && GameHost.Active<CFBRanking>().GetComponentsInChildren<CFBUserPanel>().Length == 2, 10f), host.Show());
				CRankingMold mold = GameHost.Active<CRankingMold>();
				Assert.Equal("Ann", mold.mpMyFBRanking.mpUserNickText.text);
				CFBUserPanel ben = mold.mpFBRanking.GetComponentsInChildren<CFBUserPanel>().First(r => r.mRankingList.nickName == "Ben");
				int gifts = host.Server.World.ByNick("Ben").Gifts.Count;

				ben.HeartSendPanelOpen();
				Player.Click("CFBRanking.OnClickbtn_HeartSend");
				Assert.True(Player.RunUntil(() => ben.mpTimeObject.activeSelf, 10f), host.Show());
				Assert.Equal(gifts + 1, host.Server.World.ByNick("Ben").Gifts.Count);

				List<string> lines = host.Printed;
				lines.Clear();
				Player.Click("MainManager.FriendListOpen");
				Player.Click("CFriendsListMold.OnClickbtn_AppRequest");
				Assert.Contains(lines, l => l.Contains("[Facebook] AppRequest"));
			}
		}

		/// <summary>Ann, signed in with Facebook, opens the first level on the map: its popup ranks her and her Facebook friend Ben on that stage.</summary>
		[Fact]
		public void StagePopupRanksFacebookFriends()
		{
			using (GameHost host = new GameHost())
			{
				host.NewFacebookUserToLobby("fb200:Ben;fb100:Ann", "Ben");
				host.SwitchPlayer("ann");
				host.NewFacebookUserToLobby("fb100:Ann;fb200:Ben", "Ann");
				Player.Click("MainManager.GameStart", "0");
				Assert.True(host.RunUntilScene("MapSelectScene", 15f), host.Show());
				Player.Step(2);
				Player.Click("CStageObject.OnClickBtn_StartPopup");
				CStageRank rank = GameHost.Active<CMapSelectScene>().mpMapInfoPopUpMold.mpStageRank;
				Assert.True(Player.RunUntil(() => rank.mpStageRankList.Count == 2, 10f), host.Show());
				Assert.Equal(new[] { "Ann", "Ben" }, rank.mpStageRankList.Select(r => r.mpNickText.text).OrderBy(n => n));
				Assert.Contains("Ben", Player.VisibleTexts());
			}
		}

		/// <summary>A guest opening the Facebook ranking gets the warning instead of a list, and its invite button offers the Facebook login.</summary>
		[Fact]
		public void GuestFacebookRankingWarnsAndOffersTheLogin()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Bob");
				Player.Click("CRankingMold.OnClickBtn_FBRank");
				Player.Wait(1f);
				CRankingMold mold = GameHost.Active<CRankingMold>();
				Assert.True(mold.mpFBWarning.gameObject.activeSelf, host.Show());
				Assert.False(mold.mpFBViewport.activeSelf);
				Assert.Empty(mold.mpFBRanking.GetComponentsInChildren<CFBUserPanel>());
				Player.Click("CRankingMold.OnClickbtn_AppRequest");
				Assert.True(mold.mpFBinvitePanel.activeSelf);
			}
		}

		static void Search(string nickName)
		{
			Player.Enter("CFindFriendPanel.mpInputField", nickName);
			Player.Click("CFindFriendPanel.SearchFriend");
		}

		/// <summary>Bob has won a prize (as the roulette records it): Alice's lobby ticker and winner list show it; Bob sees it among his own wins and shares it.</summary>
		[Fact]
		public void WinnersScrollByAndTheWinnerSeesHisPrize()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Bob");
				Member bob = host.Server.World.ByNick("Bob");
				bob.Phone = "01012345678";
				bob.Wins.Add(new JsonObject { ["imgUrlRoulette"] = host.Server.Url + "/img/r4.png", ["msg"] = "상품권", ["regTime"] = "2026-12-13 10:00:00", ["RECEIVERMOBILE"] = bob.Phone, ["SMS_STATUS"] = "1" });

				host.SwitchPlayer("alice");
				host.Printed.Clear();
				host.NewGuestToLobby("Alice");
				Assert.True(Player.RunUntil(() => Player.VisibleTexts().Any(t => t.Contains("Bob 010-****-5678 상품권")), 10f), host.Show());
				Player.Click("CDisPlayMold.OnClickBtn_OpenWinnerList");
				Player.Wait(1f);
				Assert.Contains("010-****-5678", Player.VisibleTexts());
				// the ticker's line starts no second lobby (MainManager.Start sends this screen hit)
				Assert.Single(host.Printed, l => l.Contains("screen Lobby Screen"));
				Assert.DoesNotContain(host.Printed, l => l.StartsWith("[Exception]"));
				Player.Click("CWinListMold.OnClickBtn_WinListMyBtn");
				Player.Wait(1f);
				Assert.True(GameHost.Active<CWinListMyPanel>().mpNoitem.activeSelf, host.Show());

				host.SwitchPlayer(null);
				host.BackToLobby();
				Player.Click("CDisPlayMold.OnClickBtn_OpenWinnerList");
				Player.Click("CWinListMold.OnClickBtn_WinListMyBtn");
				Assert.True(Player.RunUntil(() => GameHost.Active<CWinListMyPanel>().mpPFWinListMy.Count == 1, 10f), host.Show());
				CPFWinListMy row = GameHost.Active<CWinListMyPanel>().mpPFWinListMy[0];
				Assert.Equal("상품권", row.mpEventText.text);
				Assert.Equal("발송", row.mpSmsStatus.text);
				List<string> lines = host.Printed;
				lines.Clear();
				Player.Click("CWinListMold.OnClickbtn_FeedShare");
				Assert.Contains(lines, l => l.Contains("FeedShare") && l.Contains("pid=" + bob.Id));
			}
		}
	}
}
