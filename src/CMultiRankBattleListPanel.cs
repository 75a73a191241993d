/*
 * Runs the ranked-battle list panel. A tab click marks one of four mission tabs as active. It then
 * chains two server calls: event.get.stageNet, whose answer is stored in CGamePlayerMgr and fills
 * the season label, and then ranking.my.eventStageNet, which reads that stored stage id and
 * rebuilds the ranking rows. Game start asks the server for an opponent, searches that nickname to
 * learn whether it is offline, and after a fixed wait either starts a bot game or connects to the
 * game-room socket. The mission type passes along through missionTemp and mBattleMissionType, and
 * mBotStartState links the net.game.start answer to the coroutines that wait on it before loading
 * a scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/*
 * ------------------------------------------
 * 
 * 클래스명 : CMultiRankBattleListPanel
 * 설  명 : 대전 순위 패널 처리
 * 
 * ------------------------------------------
 */
public class CMultiRankBattleListPanel : MonoBehaviour {
  //UI type Text
  public GameObject mpEscapeOn; //탈출 버튼 On 
  public GameObject mpEscapeOff;//탈출 버튼 Off
  public GameObject mpObstacleOn; //장애물 버튼 On
  public GameObject mpObstacleOff;//장애물 버튼 Off
  public GameObject mpEggOn;//알 On 
  public GameObject mpEggOff;//알 Off
  public GameObject mpBlockOn;//블럭 On
  public GameObject mpBlockOff;//블럭 Off
  public Button mpEscape;//버튼 탈출
  public Button mpObstacle;//장애물
  public Button mpEgg;//알
  public Button mpBlock;//블럭

  //UI type 
  public CMultiBattleFieldMold mpCMultiBattleFieldMold;
  public GameObject mpContent;
  public Text mpSeasonEndTime;
  /// <summary>
  /// Rows currently placed under mpContent. OnRankBattleStageReq destroys them before each new
  /// request, so the list is empty until the answer arrives.
  /// </summary>
  List<PFRankBattleUser> mpPFRankBattleUserList;

  //랭크전 User의 My Ranking Open Func
  public PFRankBattleUser mpMyRank;

  // 코루틴 처리
  Coroutine co_ShowMatchingPanel;
  /// <summary>
  /// Result of the last net.game.start request: 0 while it is pending, 1 after an ok answer, -1
  /// after a failure. The bot-start coroutines wait until it is nonzero.
  /// </summary>
  int mBotStartState;
  public GameObject mpFadeInPanel;
  public GameObject mpNoticePanel;
  public Text mpNotice_msg;
  public GameObject mpMatchingMold;

  // 초대 연결 패널
  public GameObject mpInvitorNoticePanel;
  public CInvitorNoticePanel scInvitorNotice;
  public Text mpInvitorNotice_msg;
  /// <summary>
  /// Set by OnFriendSearchAns. It is true when the opponent is offline or the search failed.
  /// ShowMatchingPanel reads it after its 3.5 s wait to choose between the bot path and the
  /// real-opponent path.
  /// </summary>
  public bool inNoUser;

  // 코인, 캐쉬 갱신
  int fCoin;
  int fCash;
  /// <summary>
  /// Mission type of the last tab request. The answer callbacks receive only JSON text, so this
  /// field carries the type on to the ranking request and to net.game.start.
  /// </summary>
  int missionTemp;

  /// <summary>
  /// The enum is cast to int when stored in the player manager and the socket emitter and when sent
  /// to the server, so the order fixes the values: RANKBOT is 0, RANKNET is 1, and so on up to
  /// BATTLEVS3 at 4.
  /// </summary>
  private enum BattleGameMode
  {
    RANKBOT, 
    RANKNET, 
    BATTLEVS1, 
    BATTLEVS2, 
    BATTLEVS3
  }

  /// <summary>
  /// Each tab handler updates the tab visuals and starts the ranking load first, then plays the
  /// click sound.
  /// </summary>
  public void OnTab_EscapeRank()
  {
    Click_EscapRank();
    TabSound();
  }

  public void OnTab_ObstacleRank()
  {
    Click_ObstacleRank();
    TabSound();
  }

  public void OnTab_EggRank()
  {
    Click_EggRank();
    TabSound();
  }

  public void OnTab_BlockRank()
  {
    Click_BlockRank();
    TabSound();
  }

  /*
   * ------------------------------
   * Tab Button Updater
   * ------------------------------
   */
  void Click_EscapRank()
  {
    // The chosen tab becomes non-interactable and shows its Off object, while the other three tabs
    // are enabled and show On. The other three Click_ methods mirror this with their own tab.
    mpEscape.interactable = false;
    mpObstacle.interactable = true;
    mpBlock.interactable = true;
    mpEgg.interactable = true;

    mpEscapeOn.SetActive(false);
    mpEscapeOff.SetActive(true);
    mpObstacleOn.SetActive(true);
    mpObstacleOff.SetActive(false);
    mpEggOn.SetActive(true);
    mpEggOff.SetActive(false);
    mpBlockOn.SetActive(true);
    mpBlockOff.SetActive(false);
    // The tab's position becomes the mission type sent to the server: escape 0, obstacle 1, egg 2,
    // block 3.
    StartCoroutine(GetRankingList(0));
  }

  void Click_ObstacleRank()
  {
    mpEscape.interactable = true;
    mpObstacle.interactable = false;
    mpBlock.interactable = true;
    mpEgg.interactable = true;

    mpEscapeOn.SetActive(true);
    mpEscapeOff.SetActive(false);
    mpObstacleOn.SetActive(false);
    mpObstacleOff.SetActive(true);
    mpEggOn.SetActive(true);
    mpEggOff.SetActive(false);
    mpBlockOn.SetActive(true);
    mpBlockOff.SetActive(false);
    StartCoroutine(GetRankingList(1));
  }

  void Click_EggRank()
  {
    mpEscape.interactable = true;
    mpObstacle.interactable = true;
    mpBlock.interactable = true;
    mpEgg.interactable = false;

    mpEscapeOn.SetActive(true);
    mpEscapeOff.SetActive(false);
    mpObstacleOn.SetActive(true);
    mpObstacleOff.SetActive(false);
    mpEggOn.SetActive(false);
    mpEggOff.SetActive(true);
    mpBlockOn.SetActive(true);
    mpBlockOff.SetActive(false);
    StartCoroutine(GetRankingList(2));
  }

  void Click_BlockRank()
  {
    mpEscape.interactable = true;
    mpObstacle.interactable = true;
    mpBlock.interactable = false;
    mpEgg.interactable = true;

    mpEscapeOn.SetActive(true);
    mpEscapeOff.SetActive(false);
    mpObstacleOn.SetActive(true);
    mpObstacleOff.SetActive(false);
    mpEggOn.SetActive(true);
    mpEggOff.SetActive(false);
    mpBlockOn.SetActive(false);
    mpBlockOff.SetActive(true);
    StartCoroutine(GetRankingList(3));
  }

  public void TabSound()
  {
    SoundController.Sound.TabButtonClick();
  }

  public void Create()
  {
    // The panel opens on the escape tab, so the first display loads mission type 0.
    Click_EscapRank();
  }

  IEnumerator GetRankingList(int mType = 0)
  {
    // The request is posted before the first yield, so the 0.3 s wait does not delay it. The
    // answer arrives later through the post callback.
    OnEventGetStageNetworkReq(mType);
    yield return new WaitForSeconds(0.3f);
  }


  /*
   * ------------------------------
   * API - ranking.my.eventStageNet
   * ------------------------------
   */
  public void OnRankBattleStageReq(int type = 0)
  {
    int RankRandomCountEnt = UnityEngine.Random.Range(10, 30);

    // Scrolls the content back to the top before the rows are replaced.
    mpContent.transform.localPosition = new Vector3(0f, 0f, 0f);

    int i;
    if (mpPFRankBattleUserList == null)
    {
      mpPFRankBattleUserList = new List<PFRankBattleUser>();
    }
    else
    {
      // Old row objects are destroyed and a new list is made before the request goes out. If the
      // answer is not ok, the panel stays empty.
      for (i = 0; i < this.mpPFRankBattleUserList.Count; i++)
      {
        this.mpPFRankBattleUserList[i].Destroy();
      }
      this.mpPFRankBattleUserList.Clear();
      this.mpPFRankBattleUserList = null;
      this.mpPFRankBattleUserList = new List<PFRankBattleUser>();
    }
    string _URL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

    Dictionary<string, string> wwwForm = null;
    wwwForm = new Dictionary<string, string>();

    RankBattleStageReq mRankBattleStageReq = new RankBattleStageReq();
    mRankBattleStageReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
    mRankBattleStageReq.method = "ranking.my.eventStageNet";

    mRankBattleStageReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
    mRankBattleStageReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
    // This reads the stage id from the stored event.get.stageNet answer. That answer must already
    // be stored, which is why OnEventGetStageNetworkAns calls this method only after an ok status.
    mRankBattleStageReq.eventStageId = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.id;
    mRankBattleStageReq.missionType = type;

    string mJson = string.Empty;
    mJson = JsonUtility.ToJson(mRankBattleStageReq);
    wwwForm.Add("data", mJson);
    // The version field is added only when the running app version equals this exact string.
    if (Application.version == "9.02")
    {
      wwwForm.Add("version", Application.version);
    }

    // post hands the raw JSON reply to OnRankBattleStageAns.
    CGameClient.GetInst().post(_URL, wwwForm, this, OnRankBattleStageAns);
  }

  void OnRankBattleStageAns(String mJsonString)
  {
    RankBattleStageAns ans = JsonUtility.FromJson<RankBattleStageAns>(mJsonString);
    // The answer is stored globally even when its status is not ok.
    CGamePlayerMgr.GetInst().mRankBttleStageAns = ans;
    if (ans.status.Equals("ok"))
    {
      // Each ok answer carries a new auth token, which replaces the stored one that the next
      // request sends.
      CGamePlayerMgr.GetInst().mLoginAns.auth = ans.auth;

      // The content height grows 123 units per row at a fixed width of 590. For example, 20 rows
      // give a height of 2460.
      mpContent.GetComponent<RectTransform>().sizeDelta = new Vector2(590, 123 * ans.result.rankingList.Length);

      for (int i = 0; i < ans.result.rankingList.Length; i++)
      {
        // Each row is a new instance of the prefab loaded from Resources.
        PFRankBattleUser _go = Instantiate(Resources.Load<PFRankBattleUser>("Prefabs/PFRankBattleUser")) as PFRankBattleUser;

        Transform _t = _go.transform;

        // SetParent keeps world scale by default, so the local scale is reset to one and z is
        // zeroed, keeping the prefab's x and y.
        _t.SetParent(mpContent.transform);
        _t.localScale = Vector3.one;

        _t.localPosition = new Vector3(_go.transform.localPosition.x, _go.transform.localPosition.y, 0f);

        _go.SetRankUser(ans.result.rankingList[i]);

        // The row is tracked so that the next request can destroy it.
        mpPFRankBattleUserList.Add(_go);


      }
      mpContent.transform.localPosition = new Vector3(0f, 0f, 0f);
      // Only the first entry of my is used, so the answer must hold at least one entry there.
      mpMyRank.SetRankMy(ans.result.my[0]);

    }
  }




  /*
   * ------------------------------ 
   * API - event.get.stageNet
   * ------------------------------ 
   */
  public void OnEventGetStageNetworkReq(int missionType = 0)
  {
    // Kept so that OnEventGetStageNetworkAns can forward the same type to the ranking request.
    this.missionTemp = missionType;

    string _URL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

    Dictionary<string, string> wwwForm = null;
    wwwForm = new Dictionary<string, string>();

    EventGetStageNetworkReq mEventGetStageNetworkReq = new EventGetStageNetworkReq();
    mEventGetStageNetworkReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
    mEventGetStageNetworkReq.method = "event.get.stageNet";

    mEventGetStageNetworkReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
    mEventGetStageNetworkReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
    mEventGetStageNetworkReq.missionType = missionType.ToString();
    // Stored globally as a string. OnRankBattleGetUserReq sends this value, so the opponent lookup
    // uses the mission of the last tab loaded.
    CGamePlayerMgr.GetInst().mBattleMissionType = missionType.ToString();

    string mJson = string.Empty;
    mJson = JsonUtility.ToJson(mEventGetStageNetworkReq);
    wwwForm.Add("data", mJson);
    if (Application.version == "9.02")
    {
      wwwForm.Add("version", Application.version);
    }

    CGameClient.GetInst().post(_URL, wwwForm, this, OnEventGetStageNetworkAns);
  }

  public void OnEventGetStageNetworkAns(String mJsonString)
  {
    // The answer is stored before the status check, so a failed answer also replaces the earlier
    // stage data.
    CGamePlayerMgr.GetInst().mEventGetStageNetworkAns = JsonUtility.FromJson<EventGetStageNetworkAns>(mJsonString);
    if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.status == "ok")
    {
      // 스킬리스트 새로만들기
      CGamePlayerMgr.GetInst().CreateBattleEventSkillDIC();

      StringBuilder mSb = new StringBuilder();
      // Takes the text before the first space and splits it on '-'. An end time of the form Y-M-D
      // h:m:s gives the parts Y, M and D, and the label reads "<id>시즌 Y-M-D 마감". The date needs at
      // least three parts.
      string[] EndTime = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.endTime.Split(' ')[0].Split('-');

      mSb.Append(CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.id);
      mSb.Append("시즌 ");
      mSb.Append(EndTime[0]);
      mSb.Append("-");
      mSb.Append(EndTime[1]);
      mSb.Append("-");
      mSb.Append(EndTime[2]);
      mSb.Append(" 마감");
      mpSeasonEndTime.text = mSb.ToString();

      mSb = null;

      // Rows are rebuilt only after an ok stage answer. On failure the previous rows stay, since
      // they are destroyed only inside OnRankBattleStageReq.
      OnRankBattleStageReq(this.missionTemp);
    }
  }

  /*
 * ------------------------------
 * Event Betton Updater
 * ------------------------------
 */
  public void OnClick_ShowReward()
  {
    SoundController.Sound.TabButtonClick();
    // The link comes from the stored stage answer, so a stage answer must have been received
    // first.
    string _URL = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.linkDetail;

    Application.OpenURL(_URL);
  }

  public void OnClick_GameStart()
  {
    // Clears the chat emitter's lobby flag and sets both stored modes to RANKNET (1) around the
    // opponent request.
    NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 0;
    SoundController.Sound.TabButtonClick();
    CGamePlayerMgr.GetInst().mRankGameMode = (int)BattleGameMode.RANKNET;

    OnRankBattleGetUserReq();

    NodeChatSocketEmitter.stNodeSocketEmitterObj.mpGameMode = (int)BattleGameMode.RANKNET;
  }

  void OnRankBattleGetUserReq()
  {
    string _URL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

    Dictionary<string, string> wwwForm = null;
    wwwForm = new Dictionary<string, string>();

    RankBattleGetUserReq mRankBattleGetUserReq = new RankBattleGetUserReq();
    mRankBattleGetUserReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
    mRankBattleGetUserReq.method = "net.get.nickName.ranking";

    mRankBattleGetUserReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
    mRankBattleGetUserReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
    // The mission type is the string stored by the last event.get.stageNet request.
    mRankBattleGetUserReq.missionType = CGamePlayerMgr.GetInst().mBattleMissionType;

    string mJson = string.Empty;
    mJson = JsonUtility.ToJson(mRankBattleGetUserReq);
    wwwForm.Add("data", mJson);
    if (Application.version == "9.02")
    {
      wwwForm.Add("version", Application.version);
    }

    CGameClient.GetInst().post(_URL, wwwForm, this, OnRankBattleGetUserAns);
  }

  void OnRankBattleGetUserAns(String mJsonString)
  {
    RankBattleGetUserAns ans = JsonUtility.FromJson<RankBattleGetUserAns>(mJsonString);
    CGamePlayerMgr.GetInst().mRankBattleGetUserAns = ans;

    if (CGamePlayerMgr.GetInst().mRankBattleGetUserAns.status == "ok")
    {
      // The opponent's character id and nickname are written into the player's own login info.
      CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId = ans.result.other.selectedCharacterId;
      CGamePlayerMgr.GetInst().mLoginAns.result.info.enemyNickname = ans.result.other.nickName;
      // The handle is kept so that StopCoroutin_ShowMatchingPanel can stop this run.
      co_ShowMatchingPanel = StartCoroutine(ShowMatchingPanel());
    }
    else
    {
      CErrorMsgMold _go = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
      // When commonErrorMsg returns false, only the three listed reasons show the server message.
      // Any other reason gets no text.
      if (!_go.commonErrorMsg(ans.reason, string.Empty, ans.result.msg))
      {
        if (ans.reason.Equals("no_phone"))
        {
          _go.SetErrorMsg(ans.result.msg);
        }
        else if (ans.reason.Equals("no_event"))
        {
          _go.SetErrorMsg(ans.result.msg);
        }
        else if (ans.reason.Equals("lack_hp"))
        {
          _go.SetErrorMsg(ans.result.msg);
        }
      }
    }
  }

  IEnumerator ShowMatchingPanel()
  {

    // The search answer sets inNoUser. The 3.5 s wait below is the time it is given to arrive, and
    // a later answer leaves inNoUser at its previous value for this check.
    FriendSearchReq(CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.nickName);

    // 검색중 패널 표시
    mpInvitorNoticePanel.SetActive(true);
    mpInvitorNotice_msg.text = "대전 상대를 검색하고 있습니다.\n잠시만 기다려 주세요";

    scInvitorNotice.SetReaminTime();

    yield return new WaitForSeconds(3.5f);

    // Both branches go on only while the chat emitter still reports waiting for an invite. If that
    // flag is cleared, the coroutine ends with no match.
    if (this.inNoUser == true)
    {
      // 실제상대 없음 > 봇으로 진행
      if (NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite)
      {
        yield return new WaitForSeconds(0.5f);

        // 대전대기 끄기
        CGamePlayerMgr.GetInst().mRankGameMode = (int)BattleGameMode.RANKNET;
        // Closes the waiting state before the bot game starts.
        scInvitorNotice.RankBattle_WaitingClose();

        // net.game.start is posted before the fade and matching screens. The answer can arrive
        // during the display waits, and WaitUntil below covers a slower answer.
        this.OnRankGameStartBotReq();

        this.mpFadeInPanel.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        this.mpMatchingMold.SetActive(true);
        this.mpMatchingMold.GetComponent<CMatchingRoomMold>().RankBattleMatchInfo();

        yield return new WaitForSeconds(5.0f);

        MainManager.main.mpMatchingMold.GetComponent<CMatchingRoomMold>().fadeinpanel.SetActive(true);
        yield return new WaitForSeconds(0.7f);

        // BattleGameMode becomes RANKBOT (0), while mRankGameMode and the request's gameMode stay
        // RANKNET (1).
        CGamePlayerMgr.GetInst().BattleGameMode = (int)BattleGameMode.RANKBOT;
        // Blocks until OnRankRameStartAns sets a nonzero state. A failed start hides both screens
        // and ends without loading a scene.
        yield return new WaitUntil(() => mBotStartState != 0);
        if (mBotStartState < 0)
        {
          this.mpMatchingMold.SetActive(false);
          this.mpFadeInPanel.SetActive(false);
          yield break;
        }
        StartCoroutine(MoveGame());
      }
      else
      {
        // 중간에 대전 취소처리
        StopCoroutine(ShowMatchingPanel());
      }

    }
    else if (this.inNoUser == false)
    {
      if (NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite)
      {
        // Real-opponent path: it connects the game-room socket, then after 0.5 s sends the stage
        // request through that emitter, not through this panel.
        CGamePlayerMgr.GetInst().BattleGameMode = (int)BattleGameMode.RANKNET;

        // 게임호스트가 킹으로 인한 서버튕김 예방.
        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Connect(CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNet);

        yield return new WaitForSeconds(0.5f);

        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.OnEventGetStageNetworkReq();
      }
    }
  }

  public void StopCoroutin_ShowMatchingPanel()
  {
    // Can be called when nothing is running. The handle is always cleared.
    if (co_ShowMatchingPanel != null)
    {
      StopCoroutine(co_ShowMatchingPanel);
    }
    co_ShowMatchingPanel = null;
  }

  //유저찾기 API
  private void FriendSearchReq(string nick)
  {
    string _URL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

    Dictionary<string, string> wwwForm = null;
    wwwForm = new Dictionary<string, string>();

    NetFriendSearchReq mReq = new NetFriendSearchReq();
    mReq.method = "net.nickName.search";
    mReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
    mReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
    mReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
    // Searches by the opponent nickname returned by net.get.nickName.ranking.
    mReq.nickName = nick;

    string mJson = string.Empty;
    mJson = JsonUtility.ToJson(mReq);
    wwwForm.Add("data", mJson);
    if (Application.version == "9.02")
    {
      wwwForm.Add("version", Application.version);
    }

    CGameClient.GetInst().post(_URL, wwwForm, this, OnFriendSearchAns);
  }

  void OnFriendSearchAns(String mJsonString)
  {
    NetFriendSearchAns _ans = JsonUtility.FromJson<NetFriendSearchAns>(mJsonString);
    if (_ans.status.Equals("ok"))
    {
      // Copies the opponent's socket id onto the chat emitter.
      NodeChatSocketEmitter.stNodeSocketEmitterObj.fSocketId = _ans.result.socketId;
      fCoin = _ans.result.coin;
      fCash = _ans.result.cashPoint;

      // An isOffline value of 1 counts as no user. Any other value counts as online and starts the
      // lobby pings.
      int Offline = _ans.result.isOffline;
      if (Offline == 1)
      {
        this.inNoUser = true;
      }
      else
      {
        this.inNoUser = false;
        // Invke 연이어서 진행
        Invoke_pingEmint();
        // The ping is emitted once now and once more after 3 s. Invoke finds the method by its
        // name string, so renaming Invoke_pingEmint breaks the second ping.
        Invoke("Invoke_pingEmint", 3.0f);
      }
    }
    else
    {
      // A failed search also sets inNoUser, so ShowMatchingPanel takes the bot path.
      this.inNoUser = true;
      // 여기서 요청이 실패하면 bot 겜으로 진입한다
      string code = _ans.reason;
      string msg = _ans.result.msg;
      // The notice panel opens only for these two reasons. Other failures show nothing here.
      if (code.Equals("lack_hp"))
      {
        this.mpNoticePanel.SetActive(true);
        this.mpNotice_msg.text = msg;
      }
      else if (code.Equals("lack_hp_other"))
      {
        this.mpNoticePanel.SetActive(true);
        this.mpNotice_msg.text = msg;
      }
    }
  }


  /*
   * ------------------------------
   * API - net.game.start
   * ------------------------------
   */
  private void OnRankGameStartBotReq()
  {
    // Reset before posting so that the waiting coroutines block until this request's own answer
    // arrives.
    mBotStartState = 0;
    string _URL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

    Dictionary<string, string> wwwForm = null;
    wwwForm = new Dictionary<string, string>();

    RankGameStartReq mRankGameStartReq = new RankGameStartReq();

    mRankGameStartReq.method = "net.game.start";
    mRankGameStartReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
    // The opponent fields come from the stored net.get.nickName.ranking answer, so an ok opponent
    // answer must already be stored.
    mRankGameStartReq.pidOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.pid;
    mRankGameStartReq.room = 0;
    mRankGameStartReq.gameMode = (int)BattleGameMode.RANKNET;
    // missionTemp holds the mission type of the last tab loaded.
    mRankGameStartReq.missionType = missionTemp;
    mRankGameStartReq.item = string.Empty;
    mRankGameStartReq.isDralelor = 0;
    // Own grade is read from the stored stage answer.
    mRankGameStartReq.grade = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myGrade;

    mRankGameStartReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
    mRankGameStartReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

    mRankGameStartReq.zoneOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.zone;
    mRankGameStartReq.gradeOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.grade;
    mRankGameStartReq.nickNameOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.nickName;
    mRankGameStartReq.isDralelorOther = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.isDralelor;

    string mJson = string.Empty;
    mJson = JsonUtility.ToJson(mRankGameStartReq);
    wwwForm.Add("data", mJson);
    if (Application.version == "9.02")
    {
      wwwForm.Add("version", Application.version);
    }

    CGameClient.GetInst().post(_URL, wwwForm, this, OnRankRameStartAns);
  }

  void OnRankRameStartAns(String mJsonString)
  {
    RankGameStartAns ans = JsonUtility.FromJson<RankGameStartAns>(mJsonString);

    // An ok answer updates only auth, hp and the refill timer. The scene change runs on the
    // callers' timers, which skip it when this answer fails.
    if (ans.status == "ok")
    {
      CGamePlayerMgr.GetInst().mLoginAns.auth = ans.auth;
      CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = ans.result.info.hp;
      CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = ans.result.info.hpRefillTimeLeft;
      mBotStartState = 1;
    }
    else
    {
      // Set before the error message is shown, so the waiting coroutine leaves the matching
      // screens as soon as it resumes.
      mBotStartState = -1;
      CErrorMsgMold _go = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
      if (!_go.commonErrorMsg(ans.reason, string.Empty, ans.result.msg))
      {
        if (ans.reason == "no_event")
        {
          _go.SetErrorMsg(ans.result.msg);
        }
        else if (ans.reason == "lack_hp")
        {
          _go.SetErrorMsg(ans.result.msg);
        }
        else if (ans.reason == "no_other")
        {
          _go.SetErrorMsg(ans.result.msg);
        }
        else if (ans.reason == "not grade")
        {
          _go.SetErrorMsg(ans.result.msg);
        }
      }
    }
  }


  public void GetRejectMatching()
  {
    // Runs the same bot-start sequence as ShowMatchingPanel's offline branch, with no search wait,
    // and also clears mRank_RealTime and the remaining-time display.
    StartCoroutine(Co_GetRejectMatching());
  }

  IEnumerator Co_GetRejectMatching()
  {
    // 대전대기 끄기
    yield return new WaitForSeconds(0.5f);
    CGamePlayerMgr.GetInst().mRankGameMode = (int)BattleGameMode.RANKNET;
    CGamePlayerMgr.GetInst().BattleGameMode = (int)BattleGameMode.RANKBOT;

    CGamePlayerMgr.GetInst().mRank_RealTime = 0;

    this.scInvitorNotice.SetOffRemainTime();

    this.OnRankGameStartBotReq();

    this.mpFadeInPanel.SetActive(true);
    yield return new WaitForSeconds(0.5f);
    this.mpMatchingMold.SetActive(true);
    this.mpMatchingMold.GetComponent<CMatchingRoomMold>().RankBattleMatchInfo();

    yield return new WaitForSeconds(5.0f);

    MainManager.main.mpMatchingMold.GetComponent<CMatchingRoomMold>().fadeinpanel.SetActive(true);
    yield return new WaitForSeconds(0.7f);

    // Same gate as in ShowMatchingPanel: -1 hides the screens and stops, and 1 continues to
    // MoveGame.
    yield return new WaitUntil(() => mBotStartState != 0);
    if (mBotStartState < 0)
    {
      this.mpMatchingMold.SetActive(false);
      this.mpFadeInPanel.SetActive(false);
      yield break;
    }
    StartCoroutine(MoveGame());

  }

  IEnumerator MoveGame()
  {

    yield return new WaitForSeconds(0.4f);
    // Restores normal time scale and sets mode 1, score 0 and event type 3 in the player manager,
    // then loads LoadingScene after a 0.4 s delay.
    Time.timeScale = 1f;
    CGamePlayerMgr.GetInst().mGameMode = 1;
    CGamePlayerMgr.GetInst().mGameScore = 0f;
    CGamePlayerMgr.GetInst().mEventType = 3;
    SceneManager.LoadScene("LoadingScene");
  }

  void Invoke_pingEmint()
  {
    // Target of the name-based Invoke in OnFriendSearchAns.
    NodeChatSocketEmitter.stNodeSocketEmitterObj.IsLobbyPing_Emit();
  }
}
