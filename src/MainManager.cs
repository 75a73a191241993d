using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
    public CFBGiftMold mpFBGiftMold;
    public Text mpTempName;
    public Text mpTempCoupon;
    public CTutorialMold mpTutorialMold = null;
    public CEventMissionMold mpEventMissionMold = null;
    public CNoticeEventMold mpNoticeEventMold = null;
    public CNoticePatchMold mpNoticePatchMold = null;
    public CEventMainUIMold mpEventMainUIMold = null;
    public CWinListMold mpWinListMold = null;
    public CEventData mpEventData = null;

    /// <summary>
    /// Handle to the running HeartCount coroutine, kept so a fresh server sync can stop the old
    /// countdown before it starts a new one.
    /// </summary>
    Coroutine co_StartHeartCount = null;
    Coroutine co_GameRoomConnect = null;
    public CMiniGame mpMiniGame = null;
    public CRankingMold mpRankingMold = null;
    public CCollectionMold mpCollectionMold = null;
    public CBattleFieldMold mpBattleFieldMold = null;
    public CMultiBattleFieldMold mpMultiBattleFieldMold = null;

    /// <summary>
    /// Set when the app is paused so that resuming reconnects the chat socket only after a pause
    /// this object actually saw.
    /// </summary>
    bool bPaused = false;

    public CMessageBtn mpMessageBtn;
    public CMissionBtn mpMissionBtn;
    public CNewPanelMold mpCharacterBtn = null;
    public CNewPanelMold mpCollectionBtn = null;
    public CGameExitMold mpGameExitMold = null;
    public CMainCharacterMold mpMainCharacterMold = null;
    public CMold mpCouponPopMold;
    public GameObject mpEventStageNotice;
    public GameObject PFRankBattleInivitePanel;

    string mSystime;

    /// <summary>
    /// Day number copied from the login answer in Start.
    /// </summary>
    public int mDailyCheck;

    public CDailyCheck mpDailyCheck;
    public CGameInfo mpGameInfo;
    public CDisPlayMold mpDisPlayMold;
    public CMessageMold mpMessageMold;
    /// <summary>
    /// Static access point for other scripts; Awake overwrites it, so it refers to the most
    /// recently awakened lobby manager.
    /// </summary>
    public static MainManager main = null;
    public Text heart;
    public Text heartTime;
    public Text heartMax;
	public Text minigamegold;
    public Text gold;
    public Text cash;
    public Text Chicken;

    public GameObject NoticePanel, MessagePanel, BattlePanel;

    public CMultiBattleFieldMold cBattleFieldMold;

    public CCharacterMold mpCharacterMold;

    public GameObject MiniGamePanel;
    public GameObject EventPanel;

    public GameObject ShopPanel;
    public GameObject UIBack;
    public GameObject optionMenu;

    public GameObject fadeout, eventfadeout, fadein;

    /// <summary>
    /// Panel that the delayed Close call will deactivate; ShopClose, MessageClose and MiniGameClose
    /// set it before they schedule their invokes.
    /// </summary>
    GameObject obj;

    public CFirstPatchMold mpFirstPatchMold;
    public CEventPopUpMold mpEventPopUpMold;
    public CEventStageMold mpEventStageMold;
    public GameObject mpSnsEventMark;
    public GameObject mpBattleStartButton;
    public GameObject mpStageStartButton;

    public GameObject mpSocektIO_nodechat;
    public SocketIO.SocketIOComponent nodechat;

    public GameObject mpSocektIO_nodegameroom;
    public SocketIO_Gameroom.SocketIOComponent_GameRoom nodegameroom;

    /// <summary>
    /// Result flag for one ActiveChk pass: true means some open panel handled or swallowed the
    /// Escape press, so the exit dialog stays closed.
    /// </summary>
    private bool mActive = false;
    /// <summary>
    /// True while ActiveChk is running, so Update does not start a second pass during its waits.
    /// </summary>
    private bool mActiveChk = false;

    /// <summary>
    /// Friends list component; its Create is called every time the list opens.
    /// </summary>
    public CFriendsListMold tCFriendsListMold;
    /// <summary>
    /// This object is the one moved by iTween, while mpCFriendsListMold below is the one switched
    /// on and off.
    /// </summary>
    public GameObject mpmpCFriendsListMold; // 맨 뒤는 오타가 아님.
    public GameObject mpCFriendsListMold;

    public GameObject mpMegaStageBtn;

    void Awake()
    {
        // Set first so that anything started by the calls below can already reach the manager
        // through main.
        main = this;

        // GameObject.Find looks the socket objects up by exact name, so both must exist and be
        // active in the scene, or the GetComponent calls below fail.
        mpSocektIO_nodechat = GameObject.Find("SocketIO_NodeChat");
        mpSocektIO_nodegameroom = GameObject.Find("SocketIO_NodeGameRoom");

        nodechat = mpSocektIO_nodechat.GetComponent<SocketIO.SocketIOComponent>();
        nodegameroom = mpSocektIO_nodegameroom.GetComponent<SocketIO_Gameroom.SocketIOComponent_GameRoom>();

        // 네트워크 서버 로드밸런싱.
        GetNetUrlReq();

        //멀티터치 꺼버리기...
        Input.multiTouchEnabled = false;
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so the network URL request sent from Awake may
    /// still be pending while the panels are being built here.
    /// </summary>
    void Start()
    {
        // Writes today's date as yyyyMMdd under winnertoday on every lobby load.
        PlayerPrefs.SetString("winnertoday", DateTime.Now.ToString("yyyyMMdd"));

        MusicController.Music.audiosource.volume = 1f;

        // Resets the real-time rank value every time the lobby loads.
        CGamePlayerMgr.GetInst().mRank_RealTime = 0;

        // 유니티에디터 용 게임룸 강제 나가기용    
        if (mpSocektIO_nodegameroom)
		{
			// Disconnects any game-room session still open when the lobby starts.
			NodeGameRoomSocketEmitter emitter = mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>();
			emitter.Disconnect();
		}

        // Replaces the serialized reference with the mpFriendFindPanel component found on that
        // same object.
        mpFriendFind = mpFriendFind.GetComponent<mpFriendFindPanel>();

        // Both flags are cleared on each lobby load; GameStart sets eventstagepopup back to 1 when
        // the player enters an event stage.
        PlayerPrefs.SetInt("eventstagepopup", 0);
        PlayerPrefs.SetInt("ismegastagereplay", 0);

        SA.Analytics.Google.Manager.Client.SendScreenHit("Lobby Screen");

        // 초기화 함수 호출 리스트
        CGamePlayerMgr.GetInst().CreateCharDIC();           // 1 캐릭터 딕셔너리 생성
        CGamePlayerMgr.GetInst().CreateRobotDIC();          // 2 로봇 딕셔너리 생성
		CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();    // 5 유저, 캐릭터 연결 딕셔너리 생성
        CGamePlayerMgr.GetInst().CreateCollectDIC();        // 6 컬렉션 딕셔너리 생성
        CGamePlayerMgr.GetInst().CreateCollectSkillEffectInfo();    // 7 컬렉션에 들어가는 스킬 효과 정보 초기화
        CGamePlayerMgr.GetInst().CreateCollectSkillSetInfo();       // 8 컬렉션에 들어가는 스킬 세트 정보 초기화
		CGamePlayerMgr.GetInst().CreateCollectDropInfo();           // 9 컬렉션 드랍 신상정보를 초기화한다.
		CGamePlayerMgr.GetInst().CreatePlayerCollectDIC();          // 10
		CGamePlayerMgr.GetInst().CreateCollect_charDIC();         // 11 정렬을 위한 딕셔너리 초기화
		CGamePlayerMgr.GetInst().CreateSkillInfoDIC();              // 11
		CGamePlayerMgr.GetInst().CreateSkillDIC();                  // 12
        // The value -1 leaves no stage level selected while the player is in the lobby.
        CGamePlayerMgr.GetInst().mCurrentLevel = -1;
        // 초기화 함수 호출 리스트 종료

        // 이 신 초기화
        mpDailyCheck.SetMainManager(this);
        // The SetMainManager calls all run before the Create calls below, so each mold already
        // holds this manager when it builds its contents.
        mpGameInfo.SetMainManager(this);
        mpCharacterMold.SetMainManager(this);
        mpDisPlayMold.SetMainManager(this);
        mpEventMainUIMold.SetMainManager(this);
        mpMessageMold.SetMainManager(this);
        mpRankingMold.SetMainManager(this);
        mpCollectionMold.SetMainManager(this);
        mpNoticePatchMold.SetMainManager(this);
        mpNoticeEventMold.SetMainManager(this);
        mpEventMissionMold.SetMainManager(this);
        mpWinListMold.SetMainManager(this);
        mpTutorialMold.SetMainManager(this);
        // 이 신초기화 종료

        // 이 신 generate
        mpCharacterMold.Create();
        mpGameInfo.Create();
        // GameInfo is built and then closed at once without a sound, so it starts hidden but ready
        // to open.
        mpGameInfo.Close_NoSound();
        mpDisPlayMold.Create();

        mpMessageMold.Create();
        // The event main UI is opened before it is created, unlike the other molds here.
        mpEventMainUIMold.Open();   
        mpEventMainUIMold.Create();
        mpNoticePatchMold.Create();
        mpNoticeEventMold.Create();
        mpEventMissionMold.Create();
        mpWinListMold.Create();
        mpMiniGame.Create();
        mpRankingMold.Create();
        // The win list is created, which fills it, and then closed, so it starts hidden.
        mpWinListMold.Close();

        mpTempName.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName;
        mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
        // setMoney also calls HeartSync, which posts a user.sync request, and the heart label is
        // filled in again when that answer arrives.
        setMoney();

        // 데일리 체크
        mDailyCheck = CGamePlayerMgr.GetInst().mLoginAns.result.day;
        // An isDailyBonus of 1 builds the daily check panel. Any other value skips it, and
        // DayEvent later closes that panel without a sound.
        switch (CGamePlayerMgr.GetInst().mLoginAns.result.isDailyBonus)
        {
            case 1:
                mpDailyCheck.Create();
                break;
            default:
                break;
        }

        // 이벤트 스테이지 표시
        if (CGamePlayerMgr.GetInst().mSnsEventStage > 0) //이벤트 하고 있음.
        {
            // A positive mSnsEventStage shows the event marker; zero or less leaves the marker in
            // whatever state the scene holds.
            mpSnsEventMark.SetActive(true);
        }
        // 이 신 generate 종료

        //---------------------------  캐릭터 선택  --------------------------------

		// 캐릭터 보유슬롯 확인해서 이동 및 등장 포지션 설정
		if (CGamePlayerMgr.GetInst().mDICCharInfo[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].slotCnt > 3) mpMainCharacterMold.mpMainCharacterPanel.isDralelor = true;

        // Runs after the slot check above, where a selected character with slotCnt 4 or more sets
        // isDralelor; a count of 3 or less leaves it unchanged.
        mpMainCharacterMold.mpMainCharacterPanel.StartMainStart();

        // getcollect_type picks a "new" marker to show: 1 opens the character button's marker, 2
        // the collection button's, and any other nonzero value does nothing. The key is not reset
        // here.
        if (PlayerPrefs.GetInt("getcollect_type", 0) != 0)
        {
            int index = PlayerPrefs.GetInt("getcollect_type", 0);
            
            switch (index)
            {
                case 1:

                    mpCharacterBtn.NewPanelOpen();
                    break;

                case 2:

                    mpCollectionBtn.NewPanelOpen();

                    break;
            }
        }

        // islobbybattle is a one-shot flag: it is cleared before the battle panel opens, so the
        // panel opens only on the first lobby load after the flag was set.
        if (PlayerPrefs.GetInt("islobbybattle", 0) == 1)
        {
            PlayerPrefs.SetInt("islobbybattle", 0);
            BattlePanel.SetActive(true);
        }

        // Clears the enemy character chosen in an earlier match.
        CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId = 0;

		// The mega stage button is hidden only when isMegaDralelor is 1.
		if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isMegaDralelor == 1)
		{
			mpMegaStageBtn.SetActive(false);
		}
		else
		{
			mpMegaStageBtn.SetActive(true);
		}
		
		// This runs after the button visibility above was decided, so the button stays visible on
		// this load. CloseMegaDralelorStagePanel clears megastageopen.
		if (PlayerPrefs.GetInt("megastageopen", 0) == 1) CGamePlayerMgr.GetInst().mLoginAns.result.info.isMegaDralelor = 1;

		// With megastageopen at 1, both steps run: the flag forced to 1 just above lets
		// EnterDralelorStage allow entry, and the open panel appears on this load.
		if (PlayerPrefs.GetInt("megastageopen", 0) == 1)
		{
			OpenMegaDralelorStagePanel();
		}
		
	}

    /// <summary>
    /// Starts the event popup chain when there is at least one queued popup; with a count of zero
    /// or less it moves straight on to the patch notice content.
    /// </summary>
    public void StartEventPopup()
    {
        // 이벤트 팝업 표시 시작
        if (CGamePlayerMgr.GetInst().mEventPopUpCount > 0)
        {
            mpEventPopUpMold.Open();
            mpEventPopUpMold.QueueEventPopupPanelCreate();
        }
        else    // 이벤트 패치공지쪽으로 넘어가기
        {
            mpFirstPatchMold.SetContent();
        }
    }

    /// <summary>
    /// DayEvent does all of its work in its first frame and then yields once.
    /// </summary>
    public void StartDayEvent()
    {
        StartCoroutine(DayEvent());
    }

    /// <summary>
    /// Activates the list, rebuilds it, and then slides it to x = 0 over 0.4 s.
    /// </summary>
    public void FriendListOpen()
    {
        mpCFriendsListMold.SetActive(true);
        tCFriendsListMold.Create();
        iTween.MoveTo(mpmpCFriendsListMold, iTween.Hash("x", 0, "time",0.4f));
    }
    
    public void FriendListClose()
    {
        // The slide-out takes 0.4 s, but the panel is deactivated after 0.2 s, so it disappears
        // partway through the slide.
        iTween.MoveTo(mpmpCFriendsListMold, iTween.Hash("x", 7, "time", 0.4f));
        Invoke("InvokeFriendListClose", 0.2f);
    }

    void InvokeFriendListClose()
    {
        mpCFriendsListMold.SetActive(false);
    }

    /// <summary>
    /// Opens the event ranking at most once per calendar day, and only while the event stage has a
    /// beginTime. Today's date is written to EventToDay before the open, so a second call on the
    /// same day does nothing.
    /// </summary>
    public void FBGiftEvent()
    {
        if (CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime != null)
        {
            if (PlayerPrefs.GetString("EventToDay") != DateTime.Now.ToString("yyyyMMdd"))
            {
                PlayerPrefs.SetString("EventToDay", DateTime.Now.ToString("yyyyMMdd"));
                mpEventStageMold.OnClickbtn_EventRang();
            }
        }
    }

    public void OnClick_btn_mpEventStageNoticeClose()
    {
        // 이벤트 안내 가졌을 때
        SoundController.Sound.TabButtonClick();
        mpEventStageNotice.SetActive(false);
    }

    /// <summary>
    /// With the daily bonus pending (isDailyBonus 1), the daily check opens in mode 1 with the
    /// mission info flagged. Otherwise the daily check closes silently, and the notice opens when
    /// the ToDay key differs from today's date. When it matches, FBGiftEvent runs directly.
    /// NoticeClose_ also calls FBGiftEvent, so both paths reach it.
    /// </summary>
    IEnumerator DayEvent()
    {
        if (CGamePlayerMgr.GetInst().mLoginAns.result.isDailyBonus == 1)
        {
            //출석체크 냅두고 이벤트 보여주기
            mpDailyCheck.mOpenType = 1;
            mpEventMissionMold.isInfoShow = true;
            DailyCheckOpen();
        }
        else
        {
            mpDailyCheck.CloseMove_NoSound();

            // ToDay is only read here; this method never writes it.
            if (PlayerPrefs.GetString("ToDay") != DateTime.Now.ToString("yyyyMMdd"))
            {
               NoticeOpen();
            }
            else
            {
                    FBGiftEvent();
            }
        }


        yield return null;
    }
    public void OnClickBtn_Rate()
    {
        SoundController.Sound.Click();
        mpGameInfo.Open();
    }

    /// <summary>
    /// The mActiveChk check stops a new Escape press from starting a second ActiveChk while the
    /// first is still waiting inside its yields.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !mActiveChk)
        {
            StartCoroutine(ActiveChk());
        }
    }

    /// <summary>
    /// Fills the hearts, gold and cash labels from the login data. Coin and cash use the "#,##0"
    /// format, so 1234567 is shown as "1,234,567". HeartSync then asks the server for fresh heart
    /// values.
    /// </summary>
    public void setMoney()
    {
        heart.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hp.ToString();
        HeartSync();
        gold.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.coin.ToString("#,##0");
        cash.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint.ToString("#,##0");
    }

    /// <summary>
    /// Posts user.sync without an auth field; OnUserSyneAns applies the answer.
    /// </summary>
    public void HeartSync()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tForm = null;
        tForm = new Dictionary<string, string>();

        UserSyneReq tDatas = new UserSyneReq();
        tDatas.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tDatas.method = "user.sync";
        tDatas.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string tJsonString = string.Empty;

        tJsonString = JsonUtility.ToJson(tDatas);

        tForm.Add("data", tJsonString);

        // The version field is added only when Application.version is exactly "9.02"; any other
        // build string omits it. The other requests in this class use the same test.
        if (Application.version == "9.02")
        {
            tForm.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, tForm, this, OnUserSyneAns);
    }

    /// <summary>
    /// A status other than "ok" is ignored and the labels stay as they are. On "ok", hpMax is
    /// copied first, so the full-or-not test below compares the server's hp with the server's
    /// maximum.
    /// </summary>
    public void OnUserSyneAns(string tJsonString)
    {
        UserSyneAns tData = JsonUtility.FromJson<UserSyneAns>(tJsonString);

        if (tData.status == "ok")
        {
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax != tData.result.info.hpMax)
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax = tData.result.info.hpMax;

            // 하트가 풀차지가 아니면
            if (tData.result.info.hp < CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax)
            {
                // When hearts are below the maximum, the countdown label replaces the "max" label,
                // and any running countdown is stopped before a new one starts, so only one
                // coroutine ticks.
                heartTime.gameObject.SetActive(true);
                heartMax.gameObject.SetActive(false);

                CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = tData.result.info.hp;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = tData.result.info.hpRefillTimeLeft;

                heart.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hp.ToString();
                heartTime.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft.ToString();
                if(co_StartHeartCount != null)
                {
                    StopCoroutine(co_StartHeartCount);
                    co_StartHeartCount = null;
                }
                co_StartHeartCount = StartCoroutine(HeartCount());
            }
            // 하트가 풀차지면
            else
            {
                // When hearts are full, only hp is stored and the refill time is left as it was;
                // the countdown label is hidden.
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = tData.result.info.hp;
                heart.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hp.ToString();

                heartTime.gameObject.SetActive(false);
                heartMax.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Counts hpRefillTimeLeft down by 1 each second while hp is below hpMax. The label shows
    /// minutes and seconds within the hour. For example, 3725 becomes 3724 after the tick; 3724 %
    /// 3600 = 124, 124 / 60 = 2, and 124 % 60 = 4, so the label reads "02 : 04". Any hours are
    /// dropped from the display.
    /// </summary>
    IEnumerator HeartCount()
    {
        while(CGamePlayerMgr.GetInst().mLoginAns.result.info.hp < CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax)
        {
            // When the timer reaches zero or less, the value is set to 0 and the loop ends with a
            // new HeartSync. That sync's answer starts a fresh countdown if hearts are still below
            // the maximum.
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft <= 0)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = 0;
                StopCoroutine(co_StartHeartCount);
                HeartSync();
                break;
            }

            CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft -= 1;
            int tmm = CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft % 3600 / 60;
            int tss = CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft % 3600 % 60;

            heartTime.text = string.Format("{0:00} : {1:00}", tmm, tss);
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    /// <summary>
    /// Called from Awake. The answer decides whether battle mode is offered and connects both
    /// sockets to the server it names.
    /// </summary>
    public void GetNetUrlReq() 
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tForm = null;
        tForm = new Dictionary<string, string>();

        NetUrlReq tDatas = new NetUrlReq();
        tDatas.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tDatas.method = "net.get.url";
        tDatas.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tDatas);

        tForm.Add("data", tJsonString);

        if (Application.version == "9.02")
        {
            tForm.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, tForm, this, OnNetUrlAns);
    }

    /// <summary>
    /// An empty urlNet hides the battle button and moves the stage button to x = 0. Any other value
    /// shows the battle button, moves the stage button to x = -161 beside it, stores both URLs in
    /// the login info, and then sets the socket URLs, connects and starts both emitters in that
    /// order. On a status other than "ok" only the reason is logged.
    /// </summary>
    public void OnNetUrlAns(string tJsonString)
    {
        NetUrlAns tData = JsonUtility.FromJson<NetUrlAns>(tJsonString);

        if (tData.status == "ok")
        {
            if (tData.result.urlNet == string.Empty)
            {
                mpBattleStartButton.SetActive(false);
                mpStageStartButton.transform.localPosition = new Vector3(0, -473, 0);
            }
            else
            {
                mpBattleStartButton.SetActive(true);
                mpStageStartButton.transform.localPosition = new Vector3(-161, -473, 0);
                
                CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNet = tData.result.urlNet;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNetChat = tData.result.urlNetChat;

                NodeChatSocketEmitter.stNodeSocketEmitterObj.socket.url = tData.result.urlNetChat;
                NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.socket.url = tData.result.urlNet;

                NodeChatSocketEmitter.stNodeSocketEmitterObj.socket.SocketConnect();
                NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.socket.SocketConnect();

                NodeChatSocketEmitter.stNodeSocketEmitterObj.T_Start();
                NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.T_Start();

                // Only the chat emitter is flagged as being in the lobby here.
                NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 1;
            }
        }
        else
        {
            Debug.Log(tData.reason);
        }
    }

    /// <summary>
    /// Toggles the option menu. check is true while the menu is closed, so the first click opens it
    /// and the next one closes it.
    /// </summary>
    public void ClickOption()
    {
        SoundController.Sound.Click();
        if (check)
        {
            optionMenu.SetActive(true);
            check = false;
        }
        else if (!check)
        {
            optionMenu.SetActive(false);
            check = true;
        }
    }
    /// <summary>
    /// Closes the menu only when it is open. Calling it while the menu is already closed does
    /// nothing.
    /// </summary>
    public void OptionClose()
    {
        if (!check)
        {
            optionMenu.SetActive(false);
            check = true;
        }
    }

    public void UIBackUP()
    {
        UIBack.SetActive(true);
    }

    public void UIBackOff()
    {
        UIBack.SetActive(false);
    }

    /// <summary>
    /// Shows the backdrop and plays the click at once, then opens the mission panel 0.1 s later.
    /// </summary>
    public void MissionOpen()
    {
        UIBackUP();
        SoundController.Sound.Click();

        Invoke("In_MissionOpen", 0.1f);
    }

    void In_MissionOpen()
    {
        // Re-arms MissionClose each time the panel opens.
        isMissionClose = false;
        mpEventMissionMold.Open();
        iTween.MoveTo((mpEventMissionMold).gameObject, iTween.Hash("x", 0, "time", 0.4f));
    }

    /// <summary>
    /// Guards MissionClose so that repeated clicks during the 0.4 s slide schedule only one
    /// deactivation.
    /// </summary>
    bool isMissionClose = false;

    public void MissionClose()
    {
        if (!isMissionClose)
        {
            isMissionClose = true;
            SoundController.Sound.Click();

            // Slides to x = 7.2 over 0.4 s; MissionClose_ turns the panel off and drops the
            // backdrop after 0.2 s.
            iTween.MoveTo((mpEventMissionMold).gameObject, iTween.Hash("x", 7.2f, "time", 0.4f));

            Invoke("MissionClose_", 0.2f);
        }
    }

    void MissionClose_()
    {
        (mpEventMissionMold).gameObject.SetActive(false);
        UIBackOff();
    }

    /// <summary>
    /// Opens the notice mold and slides the notice panel to x = 0 with the backdrop on. It can be
    /// reached from DayEvent, which adds its own click sound.
    /// </summary>
    public void NoticeOpen()
    {
        SoundController.Sound.Click();
        mpNoticeEventMold.Open();
        iTween.MoveTo(NoticePanel, iTween.Hash("x", 0, "time", 0.4f));
        UIBackUP();
    }

    public void NoticeClose()
    {
        SoundController.Sound.Click();
        // Slides out to the left (x = -7.2), the opposite side from the mission panel.
        // NoticeClose_ runs after 0.2 s.
        iTween.MoveTo(NoticePanel, iTween.Hash("x", -7.2f, "time", 0.4f));
        Invoke("NoticeClose_", 0.2f);
    }

    /// <summary>
    /// After hiding the notice, this goes on to the once-per-day event ranking check in
    /// FBGiftEvent.
    /// </summary>
    public void NoticeClose_()
    {
        NoticePanel.SetActive(false);
        FBGiftEvent();
        UIBackOff();
    }

    /// <summary>
    /// Closes the option menu first, then activates the message panel on its item tab before
    /// sliding it in.
    /// </summary>
    public void MessageOpen()
    {
        SoundController.Sound.Click();
        OptionClose();
        MessagePanel.SetActive(true);
        mpMessageMold.OnClickBtn_ItemMsg();
        iTween.MoveTo(MessagePanel, iTween.Hash("x", 0, "time", 0.4f));
        UIBackUP();
    }

    public void MessageClose()
    {
        SoundController.Sound.Click();
        iTween.MoveTo(MessagePanel, iTween.Hash("x", -7.2f, "time", 0.4f));
        obj = MessagePanel;
        Invoke("Message_Close", 0.2f);
    }

    void Message_Close()
    {
        // Closes both message sub-panels before deactivating the parent, so they start closed the
        // next time the panel opens.
        mpMessageMold.mpItemPanel.Close();
        mpMessageMold.mpMessagePanel.Close();
        MessagePanel.SetActive(false);
        UIBackOff();
    }

    /// <summary>
    /// Deactivates whichever panel was last stored in obj. ShopClose is the caller that schedules
    /// it here.
    /// </summary>
    void Close()
    {
        obj.SetActive(false);
        UIBackOff();
    }

    /// <summary>
    /// The backdrop goes up before the daily check panel moves in, and on close it goes down before
    /// the panel moves out.
    /// </summary>
    public void DailyCheckOpen()
    {
        SoundController.Sound.Click();
        UIBackUP();
        mpDailyCheck.OpenMove();
    }

    public void DailyCheckClose()
    {
        UIBackOff();
        mpDailyCheck.CloseMove();
    }

    /// <summary>
    /// Does not open the event panel directly. EventPanelOpen fetches the event data first, and
    /// OnEventDataAns opens the panel when that succeeds.
    /// </summary>
    public void OnClickBtn_DataOpen()
    {
        EventPanelOpen();
    }

    public void OnClickBtn_DataClose()
    {
        mpEventData.Close();
    }

    /// <summary>
    /// Opens the character mold and, if its "new" marker is showing, clears it. The collection
    /// button below works the same way.
    /// </summary>
    public void OnClickBtn_CharMold()
    {
        SoundController.Sound.Click();
        mpCharacterMold.OpenMove();

        if (mpCharacterBtn.mpNewPanel.activeInHierarchy)
        {
            mpCharacterBtn.NewPanelClose();
        }
    }

    public void OnClickBtn_CollectionMold()
    {
        SoundController.Sound.Click();
        mpCollectionMold.OpenMove();

        if (mpCollectionBtn.mpNewPanel.activeInHierarchy)
        {
            mpCollectionBtn.NewPanelClose();
        }
    }

    private bool check = true;
    /// <summary>
    /// Any nonzero i is treated as an event stage and sets eventstagepopup to 1. Both paths take
    /// the chat socket out of lobby mode, play the same sound, show a fade object, and load the map
    /// scene 0.35 s later.
    /// </summary>
    public void GameStart(int i)
    {
		mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 0;

		if (i == 0)
        {
            SoundController.Sound.GoStageButtonInMain();
            fadeout.SetActive(true);
            Invoke("startFadeout", 0.35f);
        }
        else
        {
            PlayerPrefs.SetInt("eventstagepopup", 1);
            SoundController.Sound.GoStageButtonInMain();
            eventfadeout.SetActive(true);
            Invoke("startFadeout", 0.35f);
        }
    }

    /// <summary>
    /// Drops the collection mold reference and unloads unused assets, then names MapSelectScene as
    /// the target for the loading scene to load next.
    /// </summary>
    void startFadeout()
    {
        mpCollectionMold = null;
        Resources.UnloadUnusedAssets();
        CGamePlayerMgr.GetInst().targetScene = "MapSelectScene";
        SceneManager.LoadScene("LoadingScene_map");
    }

    void startFadeIn()
    {
        fadein.SetActive(false);
    }

    

    /// <summary>
    /// Sends event.get with the auth token. mpEventData opens only when the answer comes back.
    /// </summary>
    public void EventPanelOpen()
    {
        SoundController.Sound.Click();

        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tForm = null;
        tForm = new Dictionary<string, string>();

        EventDataReq tDatas = new EventDataReq();
        tDatas.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tDatas.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tDatas.method = "event.get";
        tDatas.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string tJsonString = string.Empty;

        tJsonString = JsonUtility.ToJson(tDatas);

        tForm.Add("data", tJsonString);

        if (Application.version == "9.02")
        {
            tForm.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, tForm, this, OnEventDataAns);
    }

    /// <summary>
    /// The parsed answer is stored on the player manager before its status is checked, so a failed
    /// answer still replaces the earlier event data. On "ok", the auth token from the answer
    /// becomes the current token.
    /// </summary>
    public void OnEventDataAns(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mEventDataAns = JsonUtility.FromJson<EventDataAns>(tJsonString);

        if (CGamePlayerMgr.GetInst().mEventDataAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = CGamePlayerMgr.GetInst().mEventDataAns.auth;

            // 이벤트 참가정보 창 열기
            mpEventData.Open();
            mpEventData.SetData();

        }
        else
        {
            // On failure, an error mold is instantiated from the prefab data manager and shows the
            // reason and result.
            CErrorMsgMold tError = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
            tError.SetErrorMsgEventData(CGamePlayerMgr.GetInst().mEventDataAns.reason, CGamePlayerMgr.GetInst().mEventDataAns.result);
            return;
        }
    }

    public void EventPanelClose()
    {
        SoundController.Sound.Click();
        mpEventData.Close();
    }

    /// <summary>
    /// This overload shows the backdrop and has the mini game request its event data for image
    /// tindex. The overload with no parameter instead uses image 1, calls Open, and takes the chat
    /// socket out of lobby mode.
    /// </summary>
    public void MiniGameOpen(int tindex)
    {
        SoundController.Sound.Click();
        UIBackUP();

        mpMiniGame.SetEvnetImg(tindex);
        mpMiniGame.OnEventDataReq();

        iTween.MoveTo(MiniGamePanel, iTween.Hash("x", 0, "time", 0.5f));
    }

    public void MiniGameOpen()
    {
        SoundController.Sound.Click();

		mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 0;
		
		mpMiniGame.SetEvnetImg(1);
        mpMiniGame.Open();

        iTween.MoveTo(MiniGamePanel, iTween.Hash("x", 0, "time", 0.5f));
    }

    /// <summary>
    /// Refreshes the gift and mission badges, then slides out to x = -8 over 0.6 s and closes the
    /// mini game after 0.3 s. The chat socket is reconnected and flagged as in the lobby again,
    /// which reverses MiniGameOpen().
    /// </summary>
    public void MiniGameClose()
    {
        SoundController.Sound.Click();
        OnGiftMsgCntReq();
        // obj is set here, but the scheduled MiniGameInvokeClose does not read it.
        obj = MiniGamePanel;

		iTween.MoveTo(MiniGamePanel, iTween.Hash("x", -8f, "time", 0.6f));
        Invoke("MiniGameInvokeClose", 0.3f);

		// 로비 매치매이킹 연결 처리.
		mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().socket.Connect();
		mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 1;
    }

    public void MiniGameInvokeClose()
    {
        mpMiniGame.Close();
    }

    /// <summary>
    /// Slides the shop in along y (to 0 over 0.5 s) rather than along x, then has ShopManager open
    /// tab or mode i.
    /// </summary>
    public void ShopOpen(int i)
    {
        SoundController.Sound.Click();
        UIBackUP();
        ShopPanel.SetActive(true);

        iTween.MoveTo(ShopPanel, iTween.Hash("y", 0, "time", 0.5f));

        ShopManager.shopmanager.open(i);
    }

    public void ShopClose()
    {
        SoundController.Sound.Click();
        // Slides up to y = 10 and deactivates the shop through Close after 0.2 s.
        iTween.MoveTo(ShopPanel, iTween.Hash("y", 10f, "time", 0.5f));

        obj = ShopPanel;
        Invoke("Close", 0.2f);
    }

    /// <summary>
    /// Sends event.set with the phone and email currently typed into the event data panel.
    /// </summary>
    public void EventEnter()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tForm = null;
        tForm = new Dictionary<string, string>();

        EventDataSetReq tDatas = new EventDataSetReq();
        tDatas.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tDatas.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tDatas.method = "event.set";
        tDatas.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        tDatas.phone = mpEventData.mpPhone.text;
        tDatas.email = mpEventData.mpEmail.text;

        string tJsonString = string.Empty;

        tJsonString = JsonUtility.ToJson(tDatas);

        tForm.Add("data", tJsonString);

        if (Application.version == "9.02")
        {
            tForm.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, tForm, this, OnEventDataSetAns);

    }

    public void OnEventDataSetAns(string tJsonString)
    {
        EventDataSetAns tData = JsonUtility.FromJson<EventDataSetAns>(tJsonString);

        if (tData.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tData.auth;
            // On "ok", the typed phone and email are also cached in mEventDataAns, so the stored
            // event data matches what was sent. The panel then closes.
            CGamePlayerMgr.GetInst().mEventDataAns.result.phone = mpEventData.mpPhone.text;
            CGamePlayerMgr.GetInst().mEventDataAns.result.email = mpEventData.mpEmail.text;
            EventPanelClose();
        }
        else
        {
            CErrorMsgMold tError = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
            tError.SetErrorMsgEventSet(tData.reason, tData.result);
            return;
        }
    }

    /// <summary>
    /// Sends mission.week with the auth token; OnWeeklyMissionAns receives the answer.
    /// </summary>
    void OnWeeklyMissionReq()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tForm = null;
        tForm = new Dictionary<string, string>();

        WeeklyMissionListReq tDatas = new WeeklyMissionListReq();
        tDatas.method = "mission.week";
        tDatas.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tDatas.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tDatas.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string tJsonString = string.Empty;

        tJsonString = JsonUtility.ToJson(tDatas);

        tForm.Add("data", tJsonString);

        if (Application.version == "9.02")
        {
            tForm.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, tForm, this, OnWeeklyMissionAns);
    }

    void OnWeeklyMissionAns(string tJsonString)
    {
        WeeklyMissionAns tData = JsonUtility.FromJson<WeeklyMissionAns>(tJsonString);

        if (tData.status == "ok")
        {
            if (tData.result.main.cnt >= tData.result.main.cntTot)
            {
            }
        }
    }

    /// <summary>
    /// Sends gift.msg.cnt to refresh the message and mission badge counts. MiniGameClose calls it.
    /// </summary>
    public void OnGiftMsgCntReq()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tForm = null;
        tForm = new Dictionary<string, string>();

        GiftMsgCntReq tDatas = new GiftMsgCntReq();
        tDatas.method = "gift.msg.cnt";
        tDatas.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tDatas.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tDatas.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string tJsonString = string.Empty;

        tJsonString = JsonUtility.ToJson(tDatas);

        tForm.Add("data", tJsonString);

        if (Application.version == "9.02")
        {
            tForm.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, tForm, this, OnGiftMsgCntAns);
    }

    /// <summary>
    /// On "ok", stores the new auth token, the message counts and the three mission flags in the
    /// login info, then sets the badges. The message badge shows when gift_msg_cnt + msgCnt &gt; 0
    /// (for example 0 + 2 shows it). The mission badge shows when the day, week and event values
    /// add up to more than 0.
    /// </summary>
    void OnGiftMsgCntAns(string tJsonString)
    {
        GiftMsgCntAns tData = JsonUtility.FromJson<GiftMsgCntAns>(tJsonString);

        if (tData.status == "ok")
        {
            int tDayCnt = 0;
            int tWeekCnt = 0;
            int tEventCnt = 0;

            CGamePlayerMgr.GetInst().mLoginAns.auth = tData.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt = tData.result.info.gift_msg_cnt;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.msgCnt = tData.result.info.msgCnt;

            tDayCnt = tData.result.info.isNewMissionDay;
            tWeekCnt = tData.result.info.isNewMissionWeek;
            tEventCnt = tData.result.info.isNewMissionEvent;

            CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay = tDayCnt;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek = tWeekCnt;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent = tEventCnt;


            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt +
                CGamePlayerMgr.GetInst().mLoginAns.result.info.msgCnt > 0)
            {
                mpMessageBtn.NewPanelOpen();
            }
            else
            {
                mpMessageBtn.NewPanelClose();
            }


            // 미션NewIcon 체크
            if ((tDayCnt + tWeekCnt + tEventCnt) > 0)
            {
                mpMissionBtn.NewPanelOpen();
            }
            else
            {
                mpMissionBtn.NewPanelClose();
            }
        }
        else
        {
            CErrorMsgMold tError = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
            tError.SetErrorMsgGiftMsgCnt(tData.reason, tData.result);
            return;
        }
    }

    /// <summary>
    /// Handles Escape by checking, in order, the loading and error molds and then each panel, and
    /// closing the innermost open child of the first match. Branches that close a whole panel wait
    /// 0.2 s before and 0.1 s after the close. When no branch matches, mActive stays false and the
    /// exit dialog opens.
    /// </summary>
    IEnumerator ActiveChk()
    {
        mActiveChk = true;
        mActive = false;

        // While a server loading or error mold exists, Escape is swallowed and does nothing.
        if (FindObjectOfType<CServerLoadingMold>())
        {
            mActive = true;
        }
        else if(FindObjectOfType<CErrorMsgMold>())
        {
            mActive = true;
        }
        else if (ShopPanel.gameObject.activeInHierarchy)
        {
            // A buy or buy-failed popup inside the shop closes first; only when neither is showing
            // does the whole shop close, together with the option menu.
            if (ShopManager.shopmanager.mpBuyPanel.gameObject.activeInHierarchy)
            {
                ShopManager.shopmanager.mpBuyPanel.Close();
            }
            else if(ShopManager.shopmanager.BuyFailedPanel.gameObject.activeInHierarchy)
            {
                ShopManager.shopmanager.BuyFailedPanel.Close();
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                OptionClose();
                ShopClose();
                yield return new WaitForSeconds(0.1f);
            }
            mActive = true;
        }
        else if (mpWinListMold.gameObject.activeInHierarchy)
        {
            mpWinListMold.PanelClose();
            mActive = true;
        }
        else if(mpNoticeEventMold.gameObject.activeInHierarchy)
        {
            // An event popup on top of the notice closes first; the notice itself closes only when
            // no popup is showing.
            if (mpEventPopUpMold.gameObject.activeInHierarchy)
            {
                mpEventPopUpMold.Close();
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                NoticeClose();
                yield return new WaitForSeconds(0.1f);
            }
            mActive = true;
        }
        else if (mpMessageMold.gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(0.2f);
            MessageClose();
            yield return new WaitForSeconds(0.1f);
            mActive = true;
        }
        else if (mpMiniGame.gameObject.activeInHierarchy)
        {
            // Inside the mini game, the warning, advertising, event data and tutorial panels close
            // in that order of priority. The mini game itself closes only when no reward panel is
            // open and no game is running. Otherwise Escape is swallowed, since mActive is still
            // set.
            if (mpMiniGame.mpWarningPanel.gameObject.activeInHierarchy)
            {
                mpMiniGame.OnClickBtn_Cancel();
            }
            else if (mpMiniGame.mpAdvertisingMold.gameObject.activeInHierarchy)
            {
                mpMiniGame.mpAdvertisingMold.Close();
            }
            else if (mpEventData.gameObject.activeInHierarchy)
            {
                EventPanelClose();
            }
            else if (mpMiniGame.mpTutorialMiniGame.activeInHierarchy)
            {
                mpMiniGame.TutorialClose();
            }
            else if(!mpMiniGame.mpPrizeWheel.rewardPanel.activeInHierarchy && !mpMiniGame.mpPrizeWheel.rewardPanel2.activeInHierarchy
                && !mpMiniGame.mIsGameIng)
            {
                yield return new WaitForSeconds(0.2f);
                MiniGameClose();
                yield return new WaitForSeconds(0.1f);
            }
            mActive = true;
        }
        else if (mpRankingMold.gameObject.activeInHierarchy)
        {
            if (mpRankingMold.mpFBinvitePanel.activeInHierarchy)
            {
                mpRankingMold.FBinvitePanelClose();
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                mpRankingMold.OnClickBtn_Close();
                yield return new WaitForSeconds(0.1f);
            }
            mActive = true;
        }
        else if (mpCharacterMold.gameObject.activeInHierarchy)
        {
            // Buy and skill popups inside the character mold close before the mold itself; the
            // skill-equip case plays a tap sound and cancels through the skill panel.
            if (mpCharacterMold.mpCharBuyMold.gameObject.activeInHierarchy)
            {
                mpCharacterMold.mpCharBuyMold.Close();
            }
            else if(mpCharacterMold.mpSkillEquipEventPanel.activeInHierarchy)
            {
                mpCharacterMold.mpSkillPanel.Tapsound();
                mpCharacterMold.mpSkillPanel.OnClickBtn_CancelBtn();
            }
            else if(mpCharacterMold.mpSkillBuyMold.gameObject.activeInHierarchy)
            {
                mpCharacterMold.mpSkillBuyMold.Close();
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                mpCharacterMold.CloseMove();
                yield return new WaitForSeconds(0.1f);
            }
            mActive = true;
        }
        else if (mpGameInfo.gameObject.activeInHierarchy)
        {
            // Inside game info, the event data, coupon, delete and two restore panels take
            // priority over closing game info itself.
            if (mpEventData.gameObject.activeInHierarchy)
            {
                EventPanelClose();
            }
            else if (mpGameInfo.mpCouponMold.gameObject.activeInHierarchy)
            {
                mpGameInfo.BtnSound();
                mpGameInfo.mpCouponMold.Close();
            }
            else if(mpGameInfo.mpDelPanel.activeInHierarchy)
            {
                mpGameInfo.BtnSound();
                mpGameInfo.DelPanelClose();
            }
            else if(mpGameInfo.mpRestoreMold.gameObject.activeInHierarchy)
            {
                mpGameInfo.BtnSound();
                mpGameInfo.mpRestoreMold.Close();
            }
            else if (mpGameInfo.mpRestoreMold2.gameObject.activeInHierarchy)
            {
                mpGameInfo.BtnSound();
                mpGameInfo.mpRestoreMold2.Close();
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                mpGameInfo.Close();
                yield return new WaitForSeconds(0.1f);
            }
            mActive = true;
        }
        else if (mpEventMissionMold.gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(0.2f);
            MissionClose();
            yield return new WaitForSeconds(0.1f);
            mActive = true;
        }
        else if (mpFBGiftMold.gameObject.activeInHierarchy)
        {
            mActive = true;
        }
        else if(mpFirstPatchMold.gameObject.activeInHierarchy)
        {
            mActive = true;
        }
        else if(mpEventPopUpMold.gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(0.2f);
            // Escape on an event popup moves to the next queued popup instead of closing the
            // chain.
            mpEventPopUpMold.StartNextEvent();
            yield return new WaitForSeconds(0.1f);
            mActive = true;
        }else if(mpGameExitMold.gameObject.activeInHierarchy)
        {
            mpGameExitMold.Close();
            mActive = true;
        }
        else if(mpEventStageMold.mpEventRankMold.gameObject.activeInHierarchy)
        {
            mpEventStageMold.mpEventRankMold.CloseAni();
            mActive = true;
        }
        else if (mpCollectionMold.gameObject.activeInHierarchy)
        {
            mpCollectionMold.CloseMove();
            mActive = true;
        }
        else if (mpMultiBattleFieldMold.gameObject.activeInHierarchy)
        {
            mpMultiBattleFieldMold.CloseAni();
            mActive = true;
        }
        else if(mpCFriendsListMold.activeInHierarchy)
        {
            mActive = true;
        }

        // Reached with mActive false only when none of the branches above matched.
        if (!mActive)
        {
            mpGameExitMold.Open();
        }

        // Cleared at the end so Update can start the next pass.
        mActiveChk = false;
        yield return null;
    }

    /// <summary>
    /// On pause, the chat socket leaves lobby mode and closes, and bPaused records it. On resume
    /// after a recorded pause, the socket reconnects in lobby mode. If hearts are below the maximum
    /// and a countdown exists, the countdown is stopped and HeartSync fetches the current refill
    /// time, since the local timer did not run while paused.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
		if (pause)
		{
			mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 0;
			mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().socket.Close();
			bPaused = true;
		}	
		else {
			if (bPaused) {
				bPaused = false;
				
				mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().socket.Connect();
				mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 1;
				
				if (CGamePlayerMgr.GetInst().mLoginAns.result.info.hp < CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax)
				{
					if(co_StartHeartCount != null)
					{
						StopCoroutine(co_StartHeartCount);
						HeartSync();
					}
				}
				
			}
		}

    }

    /// <summary>
    /// Frees assets that are no longer referenced once the lobby object is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    public void OnClickMenu_BattleField()
    {
		SoundController.Sound.GoStageButtonInMain();
		BattlePanel.SetActive(true);
    }

    #region 추가건.

    /// <summary>
    /// Keeps the coroutine handle so the stop method below can cancel the connection before the
    /// stage request goes out.
    /// </summary>
    public void GameRoomIOSocketConnect()
    {
        co_GameRoomConnect = StartCoroutine(co_GameRoomIOSocektConnect_RoomCreate());
    }

    /// <summary>
    /// Safe to call when nothing is running: with no stored handle it does nothing, and after
    /// stopping it clears the handle.
    /// </summary>
    public void co_GameRoomIOSocektConnect_RoomCreate_Stop()
    {
        if (co_GameRoomConnect != null)
        {
            StopCoroutine(co_GameRoomConnect);
            co_GameRoomConnect = null;
        }
    }

    /// <summary>
    /// Uses the urlNet that OnNetUrlAns stored in the login info, connects, waits 0.1 s, and then
    /// sends the stage request through the game-room emitter.
    /// </summary>
    IEnumerator co_GameRoomIOSocektConnect_RoomCreate()
    {
        mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().socket.url = CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNet;
        mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().socket.Connect();

        yield return new WaitForSeconds(0.1f);

		mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().OnEventGetStageNetworkReq();
    }




    #endregion

    public void OnClickBtn_NaverCafe()
    {
        // Opens a fixed external page in the device browser.
        Application.OpenURL("https://community.example/lobby");
    }

    public void A_E()
    {
        Instantiate(PFRankBattleInivitePanel);
        PFRankBattleInivitePanel.GetComponent<CRankBattleInvite>().Create("#####");
        GameObject tempPanel = GameObject.Find("MyInvitingeMold(Clone)");
        tempPanel.SetActive(false);
    }
	
	public void OpenMegaDralelorStagePanel()
    {
		mpMegaDralelorStageOpenPanel.SetActive(true);
    }
	
	/// <summary>
	/// Clears megastageopen so the next lobby load does not reopen this panel or force
	/// isMegaDralelor to 1. It also shows and animates the first child of the mega stage button.
	/// </summary>
	public void CloseMegaDralelorStagePanel()
    {
		SoundController.Sound.Click();
        PlayerPrefs.SetInt("megastageopen", 0);
		mpMegaDralelorStageOpenPanel.SetActive(false);
		mpMegaStageBtn.transform.GetChild(0).gameObject.SetActive(true);
		mpMegaStageBtn.transform.GetChild(0).GetComponent<Animator>().enabled = true;
    }

    public GameObject mpMatchingMold;
    public GameObject InvitedMold;
    public mpFriendFindPanel mpFriendFind;
	public GameObject mpCrankBattleInvitedMold;
	
	/// <summary>
	/// Entry only when isMegaDralelor is 1. Otherwise the lock panel opens. 0.4 s lets the fade play.
	/// </summary>
	public void EnterDralelorStage()
    {
			if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isMegaDralelor == 1)
			{
				SoundController.Sound.GoStageButtonInMain();
				fadeout.SetActive(true);
				Invoke("Invoke_EnterDralelorStage", 0.4f);
			}
			else
			{
				MegaStageLockPanel_Open();
			}
    }
	
	/// <summary>
	/// Runs after the 0.4 s fade. The chat socket leaves lobby mode, and the loading scene is told
	/// to load MegaDralelorStage next.
	/// </summary>
	void Invoke_EnterDralelorStage()
    {
		mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 0;
		
		CGamePlayerMgr.GetInst().targetScene = "MegaDralelorStage";
        SceneManager.LoadScene("LoadingScene_map");
		
    }
	
	public GameObject mpMegaDralelorStageLockPanel;
	public GameObject mpMegaDralelorStageOpenPanel;
	
	public void MegaStageLockPanel_Close()
    {
        SoundController.Sound.Click();
        mpMegaDralelorStageLockPanel.SetActive(false);
    }
	
	/// <summary>
	/// Opened by EnterDralelorStage when isMegaDralelor is not 1; MegaStageLockPanel_Close hides it
	/// again with a click sound.
	/// </summary>
	public void MegaStageLockPanel_Open()
    {
		mpMegaDralelorStageLockPanel.SetActive(true);
    }

    public void ClickSound()
    {
        SoundController.Sound.Click();
    }
}
