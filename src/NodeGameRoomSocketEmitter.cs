/*
 * Drives the game-room Socket.IO connection for a two-player network battle, from creating or
 * joining a room through in-game sync to the final result, as a scene-surviving singleton. Host
 * path: OnEventGetStageNetworkReq fetches the stage over HTTP, its answer calls RoomCreate_emit,
 * and the roomCreate reply triggers the invite through NodeChatSocketEmitter. Invited path:
 * RoomJoin_Emit connects, fetches the stage and sends roomJoin with invitedRoomNum once both are
 * done; RoomJoinOther_on then overwrites the local stage with the values received. gameReady
 * starts StartGame, sync messages keep HP and timer aligned during play, and the gameSave answer
 * is stored for NetBattleResultUI. A 5-second ping loop stops itself after a missed pong.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.SceneManagement;
using SocketIO_Gameroom;

public class NodeGameRoomSocketEmitter : MonoBehaviour
{
    /// <summary>
    /// The first instance to run Awake claims this; later copies destroy themselves.
    /// </summary>
    public static NodeGameRoomSocketEmitter stGameRoomNodeSocketEmitterObj;

    public SocketIOComponent_GameRoom socket;

    /// <summary>
    /// Holds the ping send time, then the round-trip in seconds once the pong arrives.
    /// </summary>
    public float ping_time;
    public string roomCreate_id;
    public string roomCreate_nickName;
    /// <summary>
    /// Room number from the roomCreate reply; NodeChatSocketEmitter.InviteRoom_Emit sends it to the
    /// invited player.
    /// </summary>
    public string roomCreate_room;
    public string fSocketId;

    /// <summary>
    /// Mode passed to RoomCreate_emit; RoomCreate_on reads it to decide between inviting at once
    /// (0) and a delayed rank invite.
    /// </summary>
    public int gameMode;
    /// <summary>
    /// Sent as "isDralelor" in roomCreate and roomJoin: 1 when the selected character has more than
    /// 3 slots, else 0.
    /// </summary>
    int isDralelor;
    /// <summary>
    /// Cleared before the invited-side stage request and set by its answer; Co_RoomJoin_Emit waits
    /// on it.
    /// </summary>
    bool isStageNetAnswered;

    public bool isInviteCancel;
    /// <summary>
    /// Mode from the roomJoin answer, used only for the matching panel; separate from gameMode.
    /// </summary>
    public int gamemode;
    /// <summary>
    /// Set by NodeChatSocketEmitter.InvitedRoom_on and sent as the room to join.
    /// </summary>
    public string invitedRoomNum = "0";

    //새로유적 아이템
    public string roomInfo_itemType = string.Empty;
    /// <summary>
    /// Type, amount and name of the bet item, set from outside before RoomCreate_emit.
    /// </summary>
    public string roomInfo_itemAmount = string.Empty;
    public string roomInfo_itemName = string.Empty;
    /// <summary>
    /// "type,amount,name" or empty; built by RoomCreate_emit and read by InviteRoom_Emit, so it
    /// must be built before the invite is sent.
    /// </summary>
    public string roomItem_info = string.Empty;

    /// <summary>
    /// True when the last ping was answered; PingEmit sends only while this is true.
    /// </summary>
    bool pongCheck = true;
    void Awake()
    {
        // The socket is looked up by name, so the scene must contain a "SocketIO_NodeGameRoom"
        // object with the game-room socket component.
        GameObject socketeo = GameObject.Find("SocketIO_NodeGameRoom");
        socket = socketeo.GetComponent<SocketIOComponent_GameRoom>();
        if (stGameRoomNodeSocketEmitterObj == null)
        {
            DontDestroyOnLoad(gameObject);
            stGameRoomNodeSocketEmitterObj = this;
        }
        else if (stGameRoomNodeSocketEmitterObj != this)
        {
            Destroy(gameObject);
        }
    }

    //소켓연결.
    public void Connect(string turl)
    {
        // The URL is assigned before connecting, so each call can target a different server.
        socket.url = turl;
        socket.Connect();
    }

    public void Disconnect()
    {

        // With a socket reference, only a connected socket is closed and its ping loop cancelled.
        // Without one, the singleton's socket is closed instead.
        if (socket)
        {
            if (socket.IsConnected)
            {
                CancelInvoke("PingEmit");
                socket.Close();
                CancelInvoke("PingEmit");
            }

        }
        else
        {
            stGameRoomNodeSocketEmitterObj.socket.Close();

        }
    }
    
    //모든 함수들을 실행될 수 있도록 설정해주는 함수.
    public void T_Start()
    {
        // Handlers must be registered before the first connect, or the early events (connected,
        // roomCreate, roomJoin) are missed.
        socket.On("pong1", Pong);
        socket.On("ping1", Ping);
        socket.On("connected", Connected_On);
        socket.On("roomCreate", RoomCreate_on);
        socket.On("roomJoin", RoomJoin_on);
        socket.On("roomJoinOther", RoomJoinOther_on);
        socket.On("roomLeave", RoomLeave_on);
        socket.On("gameReady", RoomGameReay_On);
        socket.On("gameStart", GamsStart_On);
        socket.On("gameSync", GameSync_On);
        socket.On("msgBox", MsgBox_On);
        socket.On("gameSave", GameSave_On);
        socket.On("gameGo", GameGo_On);
        socket.On("gameEnd", GameEnd_On);
    }

    //게임중 서버와 연결이 끊겼을경우 메세지 출력.
    void MsgBox_On(SocketIOEvent obj)
    {
        MsgBox msgbox = JsonUtility.FromJson<MsgBox>(obj.data.ToString());
        if (msgbox.reason == "error")
        {
            CErrorMsgMold tblock = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tblock.SetErrorExitMsg(msgbox.msg);

        }
        else
        {
            CErrorMsgMold tblock = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tblock.SetErrorMsg(msgbox.msg);
        }
    }

    public void Connected_On(SocketIOEvent obj)
    {
        // Resets the pong flag so the first ping goes out, then pings at once and every 5 seconds.
        pongCheck = true;
        InvokeRepeating("PingEmit", 0f, 5f);

    }

    void Ping(SocketIOEvent obj)
    {
        // The reply carries GameController's background flag, telling the server whether this
        // client is in the background.
        socket.Emit("pong1", GameController.action.isBackground);
    }

    void Pong(SocketIOEvent obj)
    {
        pongCheck = true;
        ping_time = Time.time - ping_time;
    }

    public void PingEmit()
    {
        // A ping goes out only if the previous one was answered. Trace: ping at 0 s clears the
        // flag, a pong at 0.1 s sets it, ping at 5 s; with no pong by 10 s the repeating loop is
        // cancelled and only a new connected event restarts it.
        if (pongCheck)
        {
            ping_time = Time.time;
            socket.Emit("ping1");
            pongCheck = false;
        }
        else
        {
            CancelInvoke("PingEmit");
        }
    }

    void RoomCreate_on(SocketIOEvent obj)
    {
        string json = obj.data.ToString();
        // The room number stored here is what InviteRoom_Emit later sends as the room to join.
        RoomCreate_on tRoomCreate_on = JsonUtility.FromJson<RoomCreate_on>(obj.data.ToString());
        roomCreate_id = tRoomCreate_on.id;
        roomCreate_nickName = tRoomCreate_on.nickName;
        roomCreate_room = tRoomCreate_on.room;
        // Friend mode 0 sends the invite as soon as the room exists; any other mode schedules
        // Invite_Rank_realtime half a second later.
        if (gameMode == 0)
        {
            // 방 생성후 초대장 보내기
            NodeChatSocketEmitter.stNodeSocketEmitterObj.InviteRoom_Emit();
        }
        else
        {
            Invoke("Invite_Rank_realtime", 0.5f);
        }
    }

    //방만들기
    public void RoomCreate_emit(int mode = 0)
    {
        // Stored for RoomCreate_on, which runs when the server answers this request.
        gameMode = mode;

        // isDralelor goes out as 1 when the selected character has more than 3 slots; otherwise it
        // goes out as 0.
        if (CGamePlayerMgr.GetInst().mDICCharInfo[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].slotCnt > 3)
        {
            isDralelor = 1;
        }
        else
        {
            isDralelor = 0;
        }
        if (true)
        {
            StringBuilder bZonePid = new StringBuilder(CGamePlayerMgr.GetInst().mZoneAns.result.zone);
            bZonePid.Append("_");
            bZonePid.Append(CGamePlayerMgr.GetInst().mLoginAns.result.info.id.ToString());

            StringBuilder bItem = new StringBuilder();
            // The item is sent only when a type is set: "gt_coin", "100", "X" gives
            // "gt_coin,100,X"; an empty type gives an empty string.
            if (roomInfo_itemType != string.Empty)
            {
                bItem.Append(roomInfo_itemType);
                bItem.Append(",");
                bItem.Append(roomInfo_itemAmount);
                bItem.Append(",");
                bItem.Append(roomInfo_itemName);
            }

            roomItem_info = bItem.ToString();

            Dictionary<string, string> data = new Dictionary<string, string>();
            data["nickName"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName;
            data["zone"] = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
            data["pid"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.id.ToString();
            data["auth"] = CGamePlayerMgr.GetInst().mLoginAns.auth;
            data["item"] = roomItem_info;
            data["url"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNet;
            data["rank"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myRank.ToString();
            data["score"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myScore.ToString();
            data["grade"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myGrade.ToString();
            data["selectedCharacterId"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId.ToString();
            data["gameMode"] = mode.ToString(); // 게임모드	
            data["isDralelor"] = isDralelor.ToString();

            // The stage_* keys carry the host's stage so the joining player can apply the same
            // stage; RoomJoinOtherAns reads fields with these names.
            data["stage_id"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.id.ToString();
                                                                                              
            data["stage_stage"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage.ToString();
                                                                               
            data["stage_type"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type.ToString();
                                                                                               
            data["stage_time"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.time.ToString();
                                                                                              
            data["stage_hp"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.hp.ToString();
                                                                     
            data["stage_cnt"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.cnt.ToString();
                                                                     
            data["stage_gravity"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.gravity.ToString();
                                                
            data["stage_blockType"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.blockType.ToString();
                                               
            data["stage_skill"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.skill.ToString();
                                               
            data["stage_moveBonus"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.moveBonus.ToString();

            data["stage_timeBonus"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.timeBonus.ToString();
            data["stage_timer"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.timer.ToString();

            // 대기상태일 때만 요청
            if (NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite)
            {
                socket.Emit("roomCreate", new JSONObject(data));
                if (mode == 1)
                {
                    Invoke("Invite_Rank_realtime", 0.5f);
                }
            }
        }
    }

    void Invite_Rank_realtime()
    {

        // The waiting flag is checked again when the delayed call fires, so a wait cancelled
        // within the half second sends no invite.
        if (NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite)
        {
            MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().InviteRoom_Emit();
            CGamePlayerMgr.GetInst().mRank_RealTime = 1;
        }

    }

    //방들어가기
    public void RoomJoin_Emit()
    {
        StartCoroutine(Co_RoomJoin_Emit());
    }

    /// <summary>
    /// Connect and the stage request start together; both must finish before roomJoin is sent.
    /// </summary>
    IEnumerator Co_RoomJoin_Emit()
    {
        // The socket connect and the stage request start together; roomJoin waits until the socket
        // is open and the stage answer is in.
        socket.Connect();
        isStageNetAnswered = false;
        OnEventGetStageNetworkReq_Invited();

        if (CGamePlayerMgr.GetInst().mDICCharInfo[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].slotCnt > 3)
        {
            isDralelor = 1;
        }
        else
        {
            isDralelor = 0;
        }
        // Waits until the stage answer is in and the socket is open; if either never happens the
        // coroutine waits forever and no roomJoin is sent.
        yield return new WaitUntil(() => isStageNetAnswered && socket.IsConnected);
        if (true)
        {
            StringBuilder bZonePid = new StringBuilder();
            bZonePid.Append(CGamePlayerMgr.GetInst().mZoneAns.result.zone);
            bZonePid.Append("_");
            bZonePid.Append(CGamePlayerMgr.GetInst().mLoginAns.result.info.id);

            Dictionary<string, string> data = new Dictionary<string, string>();
            // Grade, rank and score are read from the stage answer just received.
            data["nickName"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName;
            data["zone"] = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
            data["pid"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.id.ToString();
            data["auth"] = CGamePlayerMgr.GetInst().mLoginAns.auth;
            // The room number comes from the received invite via invitedRoomNum.
            data["room"] = invitedRoomNum;
            data["url"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNet;
            //3인 보정
            data["grade"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myGrade.ToString();
            data["rank"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myRank.ToString();
            data["score"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myScore.ToString();
            data["selectedCharacterId"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId.ToString();
            data["isDralelor"] = isDralelor.ToString();

            socket.Emit("roomJoin", new JSONObject(data));
        }

    }

    void RoomJoin_on(SocketIOEvent obj)
    {
        // Opens the matching panel and records the opponent's nickname and character for the
        // battle scene.
        RoomJoin_onAns tRoomJoin_onAns = JsonUtility.FromJson<RoomJoin_onAns>(obj.data.ToString());
        MainManager.main.mpMatchingMold.SetActive(true);
        gamemode = tRoomJoin_onAns.gameMode;
        string tid = tRoomJoin_onAns.nickName;
        string tr = tRoomJoin_onAns.room;
        CGamePlayerMgr.GetInst().mLoginAns.result.info.enemyNickname = tRoomJoin_onAns.nickName;
        CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId = tRoomJoin_onAns.selectedCharacterId;

        MainManager.main.mpMatchingMold.GetComponent<CMatchingRoomMold>().SetMatchInfo(gamemode, tr, tid);
    }

    void RoomJoinOther_on(SocketIOEvent obj)
    {
        RoomJoinOtherAns tRoomJoinOther_onAns = JsonUtility.FromJson<RoomJoinOtherAns>(obj.data.ToString());

        #region == 방장이 보낸 이벤트 정보 전달 받아 적용시키기 ==

        // The local stage is overwritten field by field with the received values, so both players
        // play the same stage; the skill dictionary is rebuilt afterwards from the new values.
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.id = tRoomJoinOther_onAns.stage_id;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage = tRoomJoinOther_onAns.stage_stage;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type = tRoomJoinOther_onAns.stage_type;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.time = tRoomJoinOther_onAns.stage_time;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.hp = tRoomJoinOther_onAns.stage_hp;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.cnt = tRoomJoinOther_onAns.stage_cnt;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.gravity = tRoomJoinOther_onAns.stage_gravity;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.blockType = tRoomJoinOther_onAns.stage_blockType;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.skill = tRoomJoinOther_onAns.stage_skill;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.moveBonus = tRoomJoinOther_onAns.stage_moveBonus;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.timeBonus = tRoomJoinOther_onAns.stage_timeBonus;
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.timer = tRoomJoinOther_onAns.stage_timer;
        #endregion
        CGamePlayerMgr.GetInst().mLoginAns.result.info.enemyNickname = tRoomJoinOther_onAns.nickName;
        CGamePlayerMgr.GetInst().CreateBattleEventSkillDIC();

        MainManager.main.mpMatchingMold.SetActive(true);

        // Rank mode 1 marks the match as real-time rank and switches the battle to game mode 1
        // with event type 3.
        if (CGamePlayerMgr.GetInst().mRankGameMode == 1) // 초대받아 들어왔을때 실시간 랭크전으로 설정.
        {
            CGamePlayerMgr.GetInst().mRank_RealTime = 1;
        }

        if (CGamePlayerMgr.GetInst().mRankGameMode == 1) // 3인습격
        {
            CGamePlayerMgr.GetInst().BattleGameMode = 1;
            CGamePlayerMgr.GetInst().mEventType = 3;
        }
        string tid = tRoomJoinOther_onAns.nickName;
        string tr = tRoomJoinOther_onAns.room;
        CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId = tRoomJoinOther_onAns.selectedCharacterId;

        // The grade, rank and score passed here are the opponent's, taken from the message, not
        // the local stage answer.
        MainManager.main.mpMatchingMold.GetComponent<CMatchingRoomMold>().SetMatchInfo_Invited(CGamePlayerMgr.GetInst().mRankGameMode, CGamePlayerMgr.GetInst().mRank_RealTime, tr, tid, CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId,
            tRoomJoinOther_onAns.grade, tRoomJoinOther_onAns.rank, tRoomJoinOther_onAns.score, tRoomJoinOther_onAns.nickName);
    }

    void RoomLeave_on(SocketIOEvent obj)
    {
        RoomLeave_onAns tRoomLeave_onAns = JsonUtility.FromJson<RoomLeave_onAns>(obj.data.ToString());
        // When the other player leaves, sync is sent with enemy HP 0 and damage 1, so healthOther
        // becomes 0 - 1 = -1; being at most 0, GameSync_Emit also sends gameSave.
        GameSync_Emit(
        (int)GameController.action.myCharHp.value,
        0,
        1,
        (int)Timer.timer.GameTime,
        0, 0);
    }

    //서버에서 미션정보 받는 곳
    public void OnEventGetStageNetworkReq()
    {
        // The request JSON travels in a "data" header to the zone's API URL; the answer goes to
        // OnEventGetStageNetworkAns, which creates the room.
        string baseAddr = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;

        headers = new Dictionary<string, string>();

        EventGetStageNetworkReq tsendBillGet = new EventGetStageNetworkReq
        {
            pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id,
            method = "event.get.stageNet",
            auth = CGamePlayerMgr.GetInst().mLoginAns.auth,
            zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone,
            missionType = CGamePlayerMgr.GetInst().mBattleMissionType
        };

        string json = string.Empty;
        json = JsonUtility.ToJson(tsendBillGet);

        headers.Add("data", json);

        // The version header is added only when the app version is exactly this string.
        if (Application.version == "9.02")
        {
            headers.Add("version", Application.version);
        }

        CGameClient.GetInst().post(baseAddr, headers, this, OnEventGetStageNetworkAns);
    }

    //서버에게 받은 미션정보 Json 을 싱글턴 클래스에 저장 
    public void OnEventGetStageNetworkAns(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns = JsonUtility.FromJson<EventGetStageNetworkAns>(tJsonString);
        // Only an "ok" answer builds the skill dictionary and creates the room (mode 1 for rank
        // mode 1, else 0); any other status creates no room.
        if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().CreateBattleEventSkillDIC();

            if (CGamePlayerMgr.GetInst().mRankGameMode == 1)//실자간 -> Invite_Rank_realtime() 함수 통해서 방생성 
            {
                RoomCreate_emit(CGamePlayerMgr.GetInst().mRankGameMode);
            }
            else //일반전
            {
                RoomCreate_emit(0);
            }
        }
    }


    //서버에서 미션정보 받는 곳
    public void OnEventGetStageNetworkReq_Invited()
    {
        // Same request as OnEventGetStageNetworkReq, but its answer only unblocks the join
        // coroutine instead of creating a room.
        string baseAddr = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;

        headers = new Dictionary<string, string>();

        EventGetStageNetworkReq tsendBillGet = new EventGetStageNetworkReq
        {
            pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id,
            method = "event.get.stageNet",
            auth = CGamePlayerMgr.GetInst().mLoginAns.auth,
            zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone,
            missionType = CGamePlayerMgr.GetInst().mBattleMissionType
        };

        string json = string.Empty;
        json = JsonUtility.ToJson(tsendBillGet);

        headers.Add("data", json);

        if (Application.version == "9.02")
        {
            headers.Add("version", Application.version);
        }

        CGameClient.GetInst().post(baseAddr, headers, this, OnEventGetStageNetworkAns_Invited);
    }

    //서버에게 받은 미션정보 Json 을 싱글턴 클래스에 저장 
    public void OnEventGetStageNetworkAns_Invited(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mEventGetStageNetworkAns = JsonUtility.FromJson<EventGetStageNetworkAns>(tJsonString);
        if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().CreateBattleEventSkillDIC();
        }
        // Set whatever the status, so the join coroutine never stalls on a non-ok answer; it then
        // sends what was parsed.
        isStageNetAnswered = true;
    }

    public void RoomGameReay_On(SocketIOEvent obj)
    {
        GameReadyAns tGameReayAns = JsonUtility.FromJson<GameReadyAns>(obj.data.ToString());
        // A non-empty room in the gameReady answer starts the game.
        if (tGameReayAns.room != string.Empty)
        {
            StartCoroutine(StartGame());
        }
    }

    //게임시작
    public void GameStart_Emit()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        // Tells the server which stage is played.
        data["stage"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage.ToString();
        socket.Emit("gameStart", new JSONObject(data));

    }

    public void GamsStart_On(SocketIOEvent obj)
    {
        GameStartNetworkAns tGameStartNet = JsonUtility.FromJson<GameStartNetworkAns>(obj.data.ToString());
    }

    //게임중 sync 보내기
    public void GameSync_Emit(int myhp, int enemyhp, int damage, int gametime, int isHelper, int isObstacle)
    {
        // The enemy's HP is reduced by the damage before sending: enemyhp 50, damage 10 gives 40.
        // Both HP bars are set locally before the message goes out.
        int health = myhp;
        int healthOther = enemyhp - damage;

        GameController.action.myCharHp.value = health;
        GameController.action.enemyCharHp.value = healthOther;


        Dictionary<string, string> data = new Dictionary<string, string>();
        data["score"] = "111111";
        data["health"] = health.ToString();
        data["healthOther"] = healthOther.ToString();
        data["isHelper"] = isHelper.ToString();
        data["obstacleType"] = isObstacle.ToString();
        data["timer"] = gametime.ToString();

        socket.Emit("gameSync", new JSONObject(data));

        // Either side reaching 0 or below ends the game through gameSave.
        if (healthOther <= 0 || health <= 0)
        {
            GameSave_Emit();
        }
        // The helper and obstacle flags are cleared after every send.
        GameController.action.isBattleHelper = 0;
        GameController.action.isBattleObstacle = 0;
    }

    //게임중 sync 받는곳
    public void GameSync_On(SocketIOEvent obj)
    {
        GameSyncAns tGameSyncAns = JsonUtility.FromJson<GameSyncAns>(obj.data.ToString());
        // The other player's obstacle flag triggers an obstacle on this side.
        if (tGameSyncAns.obstacleTypeOther == 1)
        {
            GameController.action.Battle_Obstacle();
        }

        // The local timer follows the other side only when it is ahead by 3 or more whole seconds:
        // local 60.4 and remote 57 give 60 - 57 = 3, so the timer becomes 57; remote 58 gives 2
        // and no change.
        if (tGameSyncAns.timer < Timer.timer.GameTime)
        {
            int gtime = (int)Timer.timer.GameTime - tGameSyncAns.timer;
            if (gtime >= 3)
            {
                Timer.timer.GameTime = tGameSyncAns.timer;
            }
        }

        // If the other player used a helper and reports an enemy HP different from the local bar,
        // the reported value is taken.
        bool isHelperEnemyHpSync = false;
        if (tGameSyncAns.isHelperOther == 1)
        {
            if (tGameSyncAns.healthOther != (int)GameController.action.enemyCharHp.value)
            {
                isHelperEnemyHpSync = true;
            }
        }

        if (tGameSyncAns.health != GameController.action.myCharHp.value || isHelperEnemyHpSync)
        {
            // Damage is local HP minus reported HP; only a positive difference plays the damage
            // effect, but the bar is set to the reported value either way.
            int tdamage = (int)GameController.action.myCharHp.value - tGameSyncAns.health;
            if (tdamage > 0)
            {
                GameController.action.SetDamageSync(tdamage);
            }
            GameController.action.myCharHp.value = tGameSyncAns.health;
            if (isHelperEnemyHpSync)
            {
                GameController.action.enemyCharHp.value = tGameSyncAns.healthOther;
            }
            int enemyhp = (int)GameController.action.enemyCharHp.value;
            // The corrected values are sent back with zero damage so both sides end up with the
            // same numbers.
            GameSync_Emit(tGameSyncAns.health, enemyhp, 0,
            (int)Timer.timer.GameTime, 0, 0);

            if (tGameSyncAns.healthOther <= 0)
            {
                GameSave_Emit();
            }
        }
        // The status panel is refreshed on every sync, with or without a correction.
        GameController.action.rankBattleUserStatusPanel.SetMissionHp((int)GameController.action.enemyCharHp.maxValue, (int)GameController.action.enemyCharHp.value, (int)GameController.action.myCharHp.value);
        if (tGameSyncAns.health <= 0)
        {
            GameSave_Emit();
        }
    }

IEnumerator StartGame()
    {
        // gameStart is sent before the event type is set; event type 2 is the default and rank
        // mode 1 switches it to 3.
        GameStart_Emit();
        CGamePlayerMgr.GetInst().mEventType = 2;//미션.
        if (CGamePlayerMgr.GetInst().mRankGameMode == 1) // 3인습격
        {
            CGamePlayerMgr.GetInst().BattleGameMode = 1;
            CGamePlayerMgr.GetInst().mEventType = 3;
        }
        // Waits 5 seconds, shows the fade panel, waits 0.6 seconds more and then loads the loading
        // scene.
        yield return new WaitForSeconds(5f);//게임화면 페이드인..
        MainManager.main.mpMatchingMold.GetComponent<CMatchingRoomMold>().fadeinpanel.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene("LoadingScene");
    }

    //진짜 게임 종료시 서버로 보내는 곳.
    public void GameSave_Emit()
    {
        // Sent without data; the server replies with gameSave, handled by GameSave_On.
        socket.Emit("gameSave");
    }

    // 진짜종료
    public void GameSave_On(SocketIOEvent obj)
    {
        // Time scale is restored first, then the result is stored for NetBattleResultUI and the
        // local game is stopped with state 2.
        Time.timeScale = 1;
        CGamePlayerMgr.GetInst().mNetWorkBattleGameSave = JsonUtility.FromJson<NetBattleGameSave>(obj.data.ToString());
        Timer.timer.CloseWarningFrame();
        GameController.action.isMoving = false;
        GameController.action.GameState = 2;
        GameController.action.CancelBlockEnemy();
        Timer.timer.NetGameOver();
    }

    //게임중 경고초가 시작되았음을 알리는 함수
    public void GameGo_Emit()
    {
        // Sent without data; the server replies with gameGo, handled by GameGo_On.
        socket.Emit("gameGo");
    }

    //중복일수 있음, 경곡초 중인 유저가 왔닫갔다를 방지하기 위함.
    public void GameGo_On(SocketIOEvent obj)
    {
        GameGoAns tGameGoAns = JsonUtility.FromJson<GameGoAns>(obj.data.ToString());
        // Any gameGo answer calls MissionSetoff, whatever its content.
        GameController.action.MissionSetoff();
    }

    public void GameEnd_On(SocketIOEvent obj)
    {
    }

    void OnApplicationQuit()
    {
        // On quit both the chat socket and this game-room socket are closed.
        NodeChatSocketEmitter.stNodeSocketEmitterObj.socket.Close();
        Disconnect();
    }
}
