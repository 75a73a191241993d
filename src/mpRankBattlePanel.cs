/*
 * Runs the ranked battle panel. It first loads the event stage, then the ranking list, and builds
 * one row prefab per ranked user. Starting a battle asks the server for a random opponent, looks
 * that opponent up by nickname, and then either hands off to a game-room socket or falls back to a
 * bot match that ends in a scene load. Every request is posted through CGameClient with a JSON
 * "data" argument built from the login and zone answers held in CGamePlayerMgr. Each answer is
 * stored back there, and later requests read it. The coroutines share three fields:
 * mStageAnsReceived, inNoUser and mBotStartState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mpRankBattlePanel : MonoBehaviour
{
	/// <summary>
	/// Parent of the ranking rows. Each ranking request scrolls it back to local (0, 357, 0), and
	/// each answer sets its height to 123 per row.
	/// </summary>
	public GameObject mpContent;
	/// <summary>
	/// Rows built from the last ranking answer. Every new ranking request destroys them and
	/// replaces the list before it posts.
	/// </summary>
	private List<PFRankBattleUser> mpPFRanckBattleUserList;

	public PFRankBattleUser mpMyRank;

	public GameObject mpMatchingMold;//초대 거절 및 매칭전에 필요한 코드
	
	public GameObject mpInvitorNoticePanel;
	public CInvitorNoticePanel scInvitorNotice;
	public Text mpInvitorNotice_msg;

	public Text mpSeasonEndTime; //시즌 종료시간

	/// <summary>
	/// Handle of the running matching sequence, kept so StopCoroutin_ShowMatchingPanel can cancel
	/// it when a match is declined.
	/// </summary>
	Coroutine co_ShowMatchingPanel = null;
	
	public GameObject mpFadeInPanel;

	public GameObject mpNoticePanel;
	public Text mpNotice_msg;

	private int fCoin;
	private int fCash;

	/// <summary>
	/// Set by OnFriendSearchAns. It is true when the search fails or the opponent is offline, and
	/// false when the opponent is online. ShowMatchingPanel reads it 3.5 s after the search is
	/// sent.
	/// </summary>
	public bool inNoUser;

	/// <summary>
	/// Method name for the ranking request. OnRankBattleStageReq overwrites it on every call, so
	/// GetRankingList resends the last method used.
	/// </summary>
	private string tMethod = "ranking.my.eventStageNet";
	/// <summary>
	/// Set by OnEventGetStageNetworkAns and waited on by GetRankingList.
	/// </summary>
	private bool mStageAnsReceived;
	/// <summary>
	/// Bot start outcome: 0 while the start request is pending, 1 when it succeeded, -1 when it
	/// failed. The bot coroutines block on it before loading the game.
	/// </summary>
	private int mBotStartState;
	/// <summary>
	/// Entry point. Loads the stage first and the ranking second.
	/// </summary>
	public void Create()
	{
		StartCoroutine(GetRankingList());
	}
	/// <summary>
	/// The ranking request reads eventStage.id from the stage answer, so it waits until that
	/// answer has arrived.
	/// </summary>
	private IEnumerator GetRankingList()
	{
		mStageAnsReceived = false;
		OnEventGetStageNetworkReq();
		yield return new WaitUntil(() => mStageAnsReceived);
		OnRankBattleStageReq(tMethod);
	}

	/// <summary>
	/// Requires mEventGetStageNetworkAns to be set already, because the request carries its
	/// eventStage.id. The old rows are cleared before posting, so the panel stays empty until the
	/// answer arrives.
	/// </summary>
	public void OnRankBattleStageReq(string method)
	{
		tMethod = method;

		mpContent.transform.localPosition = new Vector3(0, 357, 0);
		int mpIndex;

		// The first call only creates the list. Later calls call Destroy on each existing row and
		// then start a fresh list.
		if (mpPFRanckBattleUserList == null)
		{
			mpPFRanckBattleUserList = new List<PFRankBattleUser>();
		}

		else
		{
			for (mpIndex = 0; mpIndex < mpPFRanckBattleUserList.Count; mpIndex++)
			{
				mpPFRanckBattleUserList[mpIndex].Destroy();
			}
			mpPFRanckBattleUserList.Clear();
			mpPFRanckBattleUserList = null;
			mpPFRanckBattleUserList = new List<PFRankBattleUser>();
		}
		string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

		Dictionary<string, string> args = null;
		args = new Dictionary<string, string>();

		RankBattleStageReq rankBattleStageReq = new RankBattleStageReq();
		rankBattleStageReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		rankBattleStageReq.method = method;
		rankBattleStageReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
		rankBattleStageReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		rankBattleStageReq.eventStageId = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.id;
		string tString = string.Empty;
		tString = JsonUtility.ToJson(rankBattleStageReq);

		args.Add("data", tString);

		// The extra "version" field is sent only when the app version is exactly that string. This
		// check is repeated in every request builder here.
		if (Application.version == "9.02")
		{
			args.Add("version", Application.version);
		}

		CGameClient.GetInst().post(url, args, this, new CGameClient.DataHandler(OnRankBattleStageAns));
	}

	/// <summary>
	/// The answer is stored in CGamePlayerMgr even when its status is not "ok".
	/// </summary>
	public void OnRankBattleStageAns(string tJsonString)
	{
		RankBattleStageAns ans = JsonUtility.FromJson<RankBattleStageAns>(tJsonString);
		CGamePlayerMgr.GetInst().mRankBttleStageAns = ans;
		if (System.String.Compare(ans.status, "ok") == 0)
		{
			// Each successful answer carries a new auth value. Storing it keeps the next request's
			// auth current.
			CGamePlayerMgr.GetInst().mLoginAns.auth = ans.auth;

			// The content height covers every row. For example, 8 entries give a height of 8 × 123
			// = 984 at a width of 590.
			mpContent.GetComponent<RectTransform>().sizeDelta = new Vector2(590, 123*ans.result.rankingList.Length);
			for (int i = 0; i < ans.result.rankingList.Length; i++)
			{
				PFRankBattleUser mp = Instantiate(
					  Resources.Load<PFRankBattleUser>("Prefabs/PFRankBattleUser")
				 );

				Transform mpTrans = mp.transform;
				mpTrans.SetParent(mpContent.transform);
				// SetParent keeps the world transform by default, so the scale is reset to 1 and z
				// to 0 so the row takes the parent's local space.
				mpTrans.localScale = new Vector3(1, 1, 1);
				mpTrans.localPosition = new Vector3(mp.transform.localPosition.x, mp.transform.localPosition.y,0);
				mp.SetRankUser(ans.result.rankingList[i]);
				mpPFRanckBattleUserList.Add(mp);
			}

			
			// Fills the player's own row from the first entry of my, so a successful answer needs
			// at least one entry there.
			mpMyRank.SetRankMy(ans.result.my[0]);
		}
		else
		{
			Debug.Log(ans.reason);
		}
	}
	/// <summary>
	/// Opens the detail link from the stored stage answer, so the stage answer must have arrived.
	/// </summary>
	public void OnClick_ShowReward()
	{
		SoundController.Sound.TabButtonClick();
		string url = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.linkDetail;
		Application.OpenURL(url);
	}

	//대전 시작
	public void OnClick_GameStart()
	{
		// isLobby is cleared before the search. ShowMatchingPanel treats a 0 there as the opponent
		// not being in the lobby.
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 0;
		SoundController.Sound.TabButtonClick();
		CGamePlayerMgr.GetInst().mRankGameMode = 1;
		OnRankBattleGetUserReq();
		NodeChatSocketEmitter.stNodeSocketEmitterObj.mpGameMode = 1;
	}

	//대전 상대 랜덤검색
	private void OnRankBattleGetUserReq()
	{
		// Asks the server for a random opponent for the current mBattleMissionType. The answer
		// supplies every opponent field that the bot start request and the nickname search use
		// later.
		string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

		Dictionary<string, string> args = null;
		args = new Dictionary<string, string>();

		RankBattleGetUserReq rankBattleGetUserReq = new RankBattleGetUserReq();
		rankBattleGetUserReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		rankBattleGetUserReq.method = "net.get.nickName.ranking";
		rankBattleGetUserReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
		rankBattleGetUserReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		rankBattleGetUserReq.missionType = CGamePlayerMgr.GetInst().mBattleMissionType;
		Debug.Log(CGamePlayerMgr.GetInst().mBattleMissionType);
		string tString = string.Empty;
		tString = JsonUtility.ToJson(rankBattleGetUserReq);

		args.Add("data", tString);

		if (Application.version == "9.02")
		{
			args.Add("version", Application.version);
		}

		CGameClient.GetInst().post(url, args, this, new CGameClient.DataHandler(OnRankBattleGetUserAns));
	}
	/// <summary>
	/// On success, the opponent's character id and nickname are copied into the login info, and the
	/// matching sequence starts with its handle saved. On failure, an error box is created. If
	/// commonErrorMsg returns false, the three listed reasons show the server's message, and any
	/// other reason adds nothing more.
	/// </summary>
	private void OnRankBattleGetUserAns(string tJsonString)
	{
		RankBattleGetUserAns ans = JsonUtility.FromJson<RankBattleGetUserAns>(tJsonString);
		CGamePlayerMgr.GetInst().mRankBattleGetUserAns = ans;

		if (System.String.Compare(ans.status, "ok") == 0)
		{
			CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId = ans.result.other.selectedCharacterId;
			//임시 대전상대 인게임 화면에 보이기위해 세팅 코드
			CGamePlayerMgr.GetInst().mLoginAns.result.info.enemyNickname = ans.result.other.nickName;

			co_ShowMatchingPanel = StartCoroutine(ShowMatchingPanel());
		}
		else
		{
			Debug.Log("RankBattleGetUserAns 오류");
			Debug.Log(ans.reason);
			CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
			if( tErrorMsgMold.commonErrorMsg(ans.reason, string.Empty, ans.result.msg) == false )
			{
				if(ans.reason.Equals("no_phone"))
				{
					tErrorMsgMold.SetErrorMsg(ans.result.msg);
				}
				else if (ans.reason.Equals("no_event"))
				{
					tErrorMsgMold.SetErrorMsg(ans.result.msg);
				}
				else if (ans.reason.Equals("lack_hp"))
				{
					tErrorMsgMold.SetErrorMsg(ans.result.msg);
				}
			}
		}
	}


	/// <summary>
	/// Sends the nickname search for the chosen opponent, shows the waiting notice, then waits 3.5
	/// s so the search answer can set inNoUser.
	/// </summary>
	private IEnumerator ShowMatchingPanel()//대전메비 패널
    {
		FriendSearchReq( CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.nickName);
		mpInvitorNoticePanel.SetActive(true);
		mpInvitorNotice_msg.text = "대전 상대를 검색하고 있습니다.\n잠시만 기다려 주세요";
		scInvitorNotice.SetReaminTime();
		
		yield return new WaitForSeconds(3.5f);
		// No user, or an offline opponent, leads to the bot path. Otherwise the game-room path
		// below is used.
		if(inNoUser)
        {
			if (NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby == 0 ||
			NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite)//상대가 로비에 없을때 or 초대 대기화면에 있지 않을 때
			{
				yield return new WaitForSeconds(0.5f);
				Debug.Log("상대가 없거나 접속중이지 않을 때 봇 대전으로 전환하여 진행");
				CGamePlayerMgr.GetInst().mRankGameMode = 1;
				scInvitorNotice.RankBattle_WaitingClose();
				// After this request there are waits of 0.5, 5 and 0.7 s, plus 0.4 s in MoveGame.
				// If the start succeeds, the scene loads about 6.6 s later, which is 10.6 s after the
				// search started.
				OnRankGameStartBotReq();

				// The fade panel appears at once, and the matching room appears after 0.5 s. This
				// shows the opponent info while the bot start answer is awaited.
				mpFadeInPanel.SetActive(true);
				yield return new WaitForSeconds(0.5f);

				mpMatchingMold.SetActive(true);
				mpMatchingMold.GetComponent<CMatchingRoomMold>().RankBattleMatchInfo();

				yield return new WaitForSeconds(5f);
				MainManager.main.mpMatchingMold.GetComponent<CMatchingRoomMold>().fadeinpanel.SetActive(true);

				yield return new WaitForSeconds(0.7f);

				// The wait lasts until OnRankRameStartAns sets the state. It ends at once if the
				// answer came during the earlier waits.
				yield return new WaitUntil(() => mBotStartState != 0);
				// A failed start hides the matching room and the fade, and no scene change
				// happens.
				if (mBotStartState < 0)
				{
					mpMatchingMold.SetActive(false);
					mpFadeInPanel.SetActive(false);
					yield break;
				}
				StartCoroutine(MoveGame());
			}
			else
			{
				StopCoroutine(ShowMatchingPanel());
			}
		}
		else
        {
			// The opponent is online. The game room is joined only while waiting for an invite,
			// and in any other case this sequence ends without further action.
			if(NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite)
            {
				Debug.Log("게임 상대가 있고 내가 초대 대기화면에 있을 때");
				// Connects the game-room socket to the player's urlNet. The stage request is sent
				// 0.5 s later, after the connect call.
				NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Connect(CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNet);

				yield return new WaitForSeconds(0.5f);
				NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.OnEventGetStageNetworkReq();
			}
        }

    } // IEnumerator ShowMatchingPanel()
	//초대 매칭 거절
	public void StopCoroutin_ShowMatchingPanel()
    {
		// Cancels the matching sequence if one is running. The handle is always cleared, so a
		// second call does nothing.
		if (co_ShowMatchingPanel != null)
		{
			StopCoroutine(co_ShowMatchingPanel);
		}
		co_ShowMatchingPanel = null;
	}

	//봇 대전시작
	public void RejectedBotBattleStart()
	{
		// Sends the bot start and shows the fade only. This method neither waits for the answer
		// nor loads the game.
		CGamePlayerMgr.GetInst().mRankGameMode = 1;
		scInvitorNotice.SetOffRemainTime();
		OnRankGameStartBotReq();
		mpFadeInPanel.SetActive(true);
	}
	//매칭 거절받음
	public void GetRejectMatching()
	{
		StartCoroutine(Co_GetRejectMatching());
	}
	/// <summary>
	/// Runs the same bot sequence as the fallback in ShowMatchingPanel and also resets
	/// mRank_RealTime to 0. If the start succeeds, the scene loads 7.1 s after the call (0.5+0.5+5+0.7+0.4).
	/// </summary>
	private IEnumerator Co_GetRejectMatching()
	{
		Debug.Log("Co_GetRejectMatching");
		yield return new WaitForSeconds(0.5f);
		CGamePlayerMgr.GetInst().mRankGameMode = 1;
		CGamePlayerMgr.GetInst().mRank_RealTime = 0;
		scInvitorNotice.SetOffRemainTime();
		OnRankGameStartBotReq();

		mpFadeInPanel.SetActive(true);
		yield return new WaitForSeconds(0.5f);

		mpMatchingMold.SetActive(true);
		mpMatchingMold.GetComponent<CMatchingRoomMold>().RankBattleMatchInfo();

		yield return new WaitForSeconds(5f);
		MainManager.main.mpMatchingMold.GetComponent<CMatchingRoomMold>().fadeinpanel.SetActive(true);

		yield return new WaitForSeconds(0.7f);

		yield return new WaitUntil(() => mBotStartState != 0);
		if (mBotStartState < 0)
		{
			mpMatchingMold.SetActive(false);
			mpFadeInPanel.SetActive(false);
			yield break;
		}
		StartCoroutine(MoveGame());
	}

	void RankBattleGameStart_Bot()
	{
	}

	/// <summary>
	/// Resets mBotStartState to 0 first, so any coroutine waiting on it blocks until this request's
	/// answer arrives. It reads the opponent fields from mRankBattleGetUserAns and the player's
	/// grade from mEventGetStageNetworkAns, so both answers must already be stored.
	/// </summary>
	private void OnRankGameStartBotReq()
	{
		mBotStartState = 0;
		string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

		Dictionary<string, string> args = null;
		args = new Dictionary<string, string>();

		RankGameStartReq rankGameStartReq = new RankGameStartReq();
		rankGameStartReq.method = "net.game.start";
		rankGameStartReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		rankGameStartReq.pidOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.pid;
		// Fixed values for a bot start: room 0, gameMode 1, no item and isDralelor 0.
		rankGameStartReq.room = 0;
		rankGameStartReq.gameMode = 1;
		rankGameStartReq.item = string.Empty;
		rankGameStartReq.isDralelor = 0;
		rankGameStartReq.grade = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myGrade;

		rankGameStartReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
		rankGameStartReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		rankGameStartReq.zoneOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.zone;
		rankGameStartReq.gradeOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.grade;
		rankGameStartReq.nickNameOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.nickName;
		rankGameStartReq.isDralelorOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.isDralelor;

		string tString = string.Empty;
		tString = JsonUtility.ToJson(rankGameStartReq);

		args.Add("data", tString);

		if (Application.version == "9.02")
		{
			args.Add("version", Application.version);
		}

		CGameClient.GetInst().post(url, args, this, new CGameClient.DataHandler(OnRankRameStartAns));
	}

	/// <summary>
	/// On success it refreshes only auth, hp and refill time. The coroutines drive the scene
	/// change and skip it when this answer fails.
	/// </summary>
	private void OnRankRameStartAns(string tJsonString)
	{
		RankGameStartAns ans = JsonUtility.FromJson<RankGameStartAns>(tJsonString);
		if (System.String.Compare(ans.status, "ok") == 0)
		{
			Debug.Log("OnRankGameStart GM " + CGamePlayerMgr.GetInst().mRankGameMode);

			CGamePlayerMgr.GetInst().mLoginAns.auth = ans.auth;
			CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = ans.result.info.hp;
			CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = ans.result.info.hpRefillTimeLeft;
			// Releases the WaitUntil in ShowMatchingPanel or Co_GetRejectMatching.
			mBotStartState = 1;
		}
		else
		{
			// Set before the error box is built, so a waiting coroutine cancels the scene change.
			mBotStartState = -1;
			Debug.Log(ans.reason);
			CErrorMsgMold tErrorMsgMold = Instantiate(global::CGamePFDataMgr.GetInst().PFErrorMsgMold);
			// If commonErrorMsg returns false, the four listed reasons show the server's message,
			// and any other reason shows nothing more.
			if (tErrorMsgMold.commonErrorMsg(ans.reason, string.Empty, ans.result.msg) == false)
			{
				if (ans.reason == "no_event")
				{
					tErrorMsgMold.SetErrorMsg(ans.result.msg);
				}
				else if (ans.reason == "lack_hp")
				{
					tErrorMsgMold.SetErrorMsg(ans.result.msg);
				}
				else if (ans.reason == "no_other")
				{
					tErrorMsgMold.SetErrorMsg(ans.result.msg);
				}
				else if (ans.reason == "not grade")
				{
					tErrorMsgMold.SetErrorMsg(ans.result.msg);
				}
			}
		}
	}



	/// <summary>
	/// Waits 0.4 s, restores timeScale to 1, sets game mode 1, score 0 and event type 3 for the
	/// loading scene, then loads "LoadingScene".
	/// </summary>
	private IEnumerator MoveGame()
	{

		yield return new WaitForSeconds(0.4f);
		Time.timeScale = 1.0f;
		CGamePlayerMgr.GetInst().mGameMode = 1;
		CGamePlayerMgr.GetInst().mGameScore = 0;
		CGamePlayerMgr.GetInst().mEventType = 3;
		UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
	}

	public void OnEventGetStageNetworkReq()
	{
		string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

		Dictionary<string, string> args = null;
		args = new Dictionary<string, string>();

		EventGetStageNetworkReq eventGetStageNetworkReq = new EventGetStageNetworkReq();
		eventGetStageNetworkReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		eventGetStageNetworkReq.method = "event.get.stageNet";
		eventGetStageNetworkReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
		eventGetStageNetworkReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

		string tString = string.Empty;
		tString = JsonUtility.ToJson(eventGetStageNetworkReq);

		args.Add("data", tString);

		if (Application.version == "9.02")
		{
			args.Add("version", Application.version);
		}

		CGameClient.GetInst().post(url, args, this, new CGameClient.DataHandler(OnEventGetStageNetworkAns));
	}
	/// <summary>
	/// The flag is set before the status is checked, so GetRankingList goes on to the ranking
	/// request whether or not this answer succeeded.
	/// </summary>
	public void OnEventGetStageNetworkAns(string tJsonString)
	{
		CGamePlayerMgr.GetInst().mEventGetStageNetworkAns = JsonUtility.FromJson<EventGetStageNetworkAns>(tJsonString);
		mStageAnsReceived = true;

		if (System.String.Compare(CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.status, "ok") == 0)
		{
			// Runs only on success. It builds the battle skill dictionary from the stored stage
			// answer.
			CGamePlayerMgr.GetInst().CreateBattleEventSkillDIC();

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			// Takes the text before the first space of endTime and splits it on '-', so at least
			// three parts are needed. For an end time of the form Y-M-D h:m:s, the label reads
			// stage id, the season word, Y-M-D, then the closing word.
			string[] arrEndTime = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.endTime.Split(' ')[0].Split('-');
			builder.Append(CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.id);
			builder.Append("시즌 ");
			builder.Append(arrEndTime[0]);
			builder.Append("-");
			builder.Append(arrEndTime[1]);
			builder.Append("-");
			builder.Append(arrEndTime[2]);
			builder.Append(" 마감");
			mpSeasonEndTime.text = builder.ToString();
			builder = null;
		}
	}

	/// <summary>
	/// Looks the opponent up by nickname. The answer decides inNoUser and sets the chat socket id
	/// used for the lobby ping.
	/// </summary>
	private void FriendSearchReq( string nick)
	{
		string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

		Dictionary<string, string> args = null;
		args = new Dictionary<string, string>();

		NetFriendSearchReq netFriendSearchReq = new NetFriendSearchReq();
		netFriendSearchReq.method = "net.nickName.search";
		netFriendSearchReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		netFriendSearchReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
		netFriendSearchReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		netFriendSearchReq.nickName = nick;
		

		string tString = string.Empty;
		tString = JsonUtility.ToJson(netFriendSearchReq);

		args.Add("data", tString);

		if (Application.version == "9.02")
		{
			args.Add("version", Application.version);
		}

		CGameClient.GetInst().post(url, args, this, new CGameClient.DataHandler(OnFriendSearchAns));
	}
	private void OnFriendSearchAns(string tJsonString)
	{
		NetFriendSearchAns ans = JsonUtility.FromJson<NetFriendSearchAns>(tJsonString);
		// A failed search counts as no user. Only the two hp reasons open the notice panel with
		// the server's message.
		if (!ans.status.Equals("ok"))
		{
			inNoUser = true;
			Debug.Log(ans.reason);
			string tReason = ans.reason;
			string tMsg = ans.result.msg;
			if (tReason.Equals("lack_hp"))
			{
				mpNoticePanel.SetActive(true);
				mpNotice_msg.text = tMsg;
			}

			else if (tReason.Equals("lack_hp_other"))
			{
				mpNoticePanel.SetActive(true);
				mpNotice_msg.text = tMsg;
			}

			
		}
        else
        {
			// The opponent's socket id is stored on the chat emitter before the lobby ping is
			// sent.
			NodeChatSocketEmitter.stNodeSocketEmitterObj.fSocketId = ans.result.socketId;
			fCoin = ans.result.coin;
			fCash = ans.result.cashPoint;

			int isOffline = ans.result.isOffline;
			// An isOffline value of 1 means no user. Any other value counts as online.
			if (isOffline == 1)
			{
				Debug.Log("상대가 접속중이지 않습니다.");
				inNoUser = true;
			}
			else
			{
				inNoUser = false;
				Debug.Log("어디냐");
				// Pings once now and once more after 3 s. Invoke finds the method by its name
				// string, so renaming Invoke_pingEmint stops the second ping.
				Invoke_pingEmint();
				Invoke("Invoke_pingEmint", 3f);
			}
		}
	}
	
	private void Invoke_pingEmint()
	{
		NodeChatSocketEmitter.stNodeSocketEmitterObj.IsLobbyPing_Emit();
	}


}
