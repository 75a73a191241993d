/*
 * Keeps the lobby/chat Socket.IO connection as a scene-surviving singleton and relays presence
 * checks and battle invites between two players. T_Start has to run after login, because it reads
 * the nickname, and it registers every event handler. On "connected" the client stores its socket
 * id and answers with zone, pid and nickname. Presence: IsLobbyPing_Emit asks the friend in
 * fSocketId whether they can be invited, that client's IsLobbyPing replies with its isLobby, and
 * IsLobbyPong here opens the bet panel or shows a notice. Invites carry the room number and item
 * from NodeGameRoomSocketEmitter, while reject and cancel messages close panels and disconnect the
 * game-room socket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SocketIO;
using UnityEngine;

/// <summary>
/// Payload of an incoming isLobbyPing; socketIdOther is the asking client, which the reply is
/// addressed to.
/// </summary>
internal class IsLobbyPingAns
{
    public string socketIdOther;
}

internal class IsLobbyPongAns
{
    /// <summary>
    /// 1 means the other client is in a state where it accepts invites; any other value is treated
    /// as not available.
    /// </summary>
    public int isLobby;
}

internal class InviteRoomDataAns
{
    public string socketIdOther;
    public string room;
    public string item;
    public string nickName;
    /// <summary>
    /// 0 selects the friend-battle invite panel in InvitedRoom_on; any other value selects the
    /// rank-battle invite panel.
    /// </summary>
    public int gameMode;
    public int grade;
    public int rank;
    public string missionType;
}

internal class RejectRoomAns
{
    public string msg;
}

public class CreateBattleRoomReq
{
    public string nickName;
    public string zone;
    public string pid;
    public string auth;
    public string battleMode;
    public string missionType;
    public string giftType;
    public string giftCnt;
    public string totPlayerCnt;
}
public class BattleRoomSlot
{
    public string state;
    public string pid;
    public string socketId;
    public string nickName;
    public string regTime;
}

/// <summary>
/// Shape of the createBattleRoom reply; counts and states arrive as strings, not numbers.
/// </summary>
public class BattleRoomAns
{
    public string roomNo;
    public string hostNickName;
    public string battleMode;
    public string missionType;
    public string giftType;
    public string giftCnt;
    public string state;
    public string totPlayerCnt;
    public string curPlayerCnt;

    public BattleRoomSlot[] slots;
}

public class NodeChatSocketEmitter : MonoBehaviour {

    /// <summary>
    /// The first instance to run Awake claims this; later copies destroy themselves.
    /// </summary>
    public static NodeChatSocketEmitter stNodeSocketEmitterObj;

    public SocketIOComponent socket;
    /// <summary>
    /// Holds the send time while a ping is outstanding and is overwritten with the round-trip in
    /// seconds when the pong arrives.
    /// </summary>
    public float ping_time;

    /// <summary>
    /// Own socket id from the connected event; sent as socketId in invites.
    /// </summary>
    private string mSocketId   = string.Empty;
    /// <summary>
    /// Socket id of the other player: set from outside before a presence check or invite, and set
    /// by InvitedRoom_on to the inviter so a reject or cancel reaches them.
    /// </summary>
    public string fSocketId;
    /// <summary>
    /// Socket id of whoever sent the last isLobbyPing, used only to address the isLobbyPong reply.
    /// </summary>
    private string fSocketId_on = string.Empty;
    /// <summary>
    /// Invite gate: 1 after connecting, rejecting or cancelling, 0 once an invite has been accepted
    /// for display. Its value is also what other clients receive in isLobbyPong.
    /// </summary>
    public int isLobby = 0;
    private string myNickname = string.Empty;

    private string roomNum = "0";

    /// <summary>
    /// Set while an isLobbyPing send is pending; IsLobbyPing_Emit and IsLobbyPong both clear it.
    /// </summary>
    private bool check = false;

    /// <summary>
    /// 0 routes presence and reject results to the friend-battle UI, 1 to the rank-battle UI.
    /// </summary>
    public int mpGameMode;

    /// <summary>
    /// InviteRoom_Emit sends nothing unless this is true.
    /// </summary>
    public bool isWaitingForInvite;

    void Awake()
    {
        // The socket object is looked up by name, so the scene must contain a "SocketIO_NodeChat"
        // object with a SocketIOComponent.
        GameObject go = GameObject.Find("SocketIO_NodeChat");

        socket = go.GetComponent<SocketIOComponent>();

        // Keeps one emitter alive across scene loads; a copy created by reloading a scene is
        // destroyed so handlers are not doubled.
        if (stNodeSocketEmitterObj == null)
        {
            DontDestroyOnLoad(gameObject);
            stNodeSocketEmitterObj = this;
        }
        else if (stNodeSocketEmitterObj != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {

    }

    public void T_Start()
    {
        // Must be called after the login answer is stored, since the nickname is cached here and
        // reused by every emit.
        myNickname = CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName;

        socket.On("pong1", new Action<SocketIOEvent>(Pong));
        socket.On("ping1", new Action<SocketIOEvent>(Ping));

        socket.On("connected", new Action<SocketIOEvent>(IsConnected));
        socket.On("msgBox", new Action<SocketIOEvent>(MsgBox_On));
        socket.On("isLobbyPong", new Action<SocketIOEvent>(IsLobbyPong));
        socket.On("isLobbyPing", new Action<SocketIOEvent>(IsLobbyPing));
        socket.On("inviteRoom", new Action<SocketIOEvent>(InvitedRoom_on));
        socket.On("rejectRoom", new Action<SocketIOEvent>(RejectRoom_on));
        socket.On("inviteRoomCancel", new Action<SocketIOEvent>(InviteRoomCancel_On));

        socket.On("battleRoomList", new Action<SocketIOEvent>(GetBattleRoomList_On));
        socket.On("createBattleRoom", new Action<SocketIOEvent>(CreateRoom_On));
    }

    void MsgBox_On(SocketIOEvent obj)
    {
        // A reason of "error" shows the exit-style message box; any other reason shows the plain
        // one.
        MsgBox ans = JsonUtility.FromJson<MsgBox>(obj.data.ToString());

        if (ans.reason == "error")
        {
            CErrorMsgMold cMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            cMsg.SetErrorExitMsg(ans.msg);
        }
        else
        {
            CErrorMsgMold cMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            cMsg.SetErrorMsg(ans.msg);
        }
    }

    void Ping(SocketIOEvent obj)
    {
        // Answers the server's ping so the server sees this client as alive.
        socket.Emit("pong1");
    }

    void Pong(SocketIOEvent obj)
    {
        // Turns the stored send time into the elapsed time, then schedules the next ping in 3
        // seconds; the loop runs only while pongs keep coming and must be started by an outside
        // PingEmit call.
        ping_time = Time.time - ping_time;
        Invoke("PingEmit", 3.0f);
    }

    public void PingEmit()
    {
        ping_time = Time.time;
        socket.Emit("ping1");
    }

    void IsConnected(SocketIOEvent obj)
    {
        string protocol = obj.data.ToString();
        // The socket id arrives as a JSON string value, so the first and last characters (the
        // quotes) are dropped: "\"abc\"" becomes abc.
        string socketId = protocol.Substring(1, protocol.Length - 2);
        // Connecting puts the client in the lobby state, so invites are accepted from now on.
        stNodeSocketEmitterObj.isLobby = 1;

        mSocketId = socketId;
        CGamePlayerMgr.GetInst().mLoginAns.result.info.mySocketID = socketId;
        ConnectedEmit();
    }

    public void ConnectedEmit()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["zone"] = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        data["pid"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.id.ToString();
        data["nickName"] = myNickname;
        data["url"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.urlNetChat;
        socket.Emit("connected", new JSONObject(data));
    }

    void IsLobbyPing(SocketIOEvent obj)
    {
        IsLobbyPingAns ans = JsonUtility.FromJson<IsLobbyPingAns>(obj.data.ToString());
        // Remembered so the reply goes back to the asker, not to fSocketId.
        fSocketId_on = ans.socketIdOther;
        IsLobbyPong_Emit();
    }

    void IsLobbyPong(SocketIOEvent obj)
    {
        IsLobbyPongAns ans = JsonUtility.FromJson<IsLobbyPongAns>(obj.data.ToString());

        // An available friend opens the bet-item panel only in friend mode 0; in mode 1 nothing is
        // opened here.
        if (ans.isLobby == 1)
        {
            check = true;

            if (mpGameMode == 0)
            {
                MainManager.main.mpFriendFind.FrifindPanel_SetBetingItems();
            }
            
            check = false;

        }
        else
        {
            // An unavailable friend shows a notice in any mode other than 1; in mode 1 the rank
            // list is told there is no user.
            if (mpGameMode != 1)
            {
                MainManager.main.mpFriendFind.mpNoticePanel.SetActive(true);
                MainManager.main.mpFriendFind.mpNotice_msg.text = "상대가 초대를 받을 수 없는 화면에 있습니다.";
            }
           else
            {
                MainManager.main.mpMultiBattleFieldMold.mpCMultiRankBattleListPanel.inNoUser = true;
            }

            check = false;

        }
    }

    public void IsLobbyPing_Emit()
    {
        // A call while a send is pending does not send again; it clears the flag and returns.
        // Trace: first call sets check true and starts the coroutine, a second call before the
        // frame ends sets it false and returns, and the coroutine still sends once.
        if (check)
        {
            check = false;
            return;
        }
        check = true;
        StartCoroutine(Co_Emit_isLobbyPing());
    }
    
    IEnumerator Co_Emit_isLobbyPing()
    {
        // Sending waits for the end of the frame, so fSocketId and the own socket id are read at
        // send time, after anything else set them this frame.
        yield return new WaitForEndOfFrame();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["socketIdOther"] = fSocketId;
        data["socketId"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.mySocketID;
        socket.Emit("isLobbyPing", new JSONObject(data));
        check = false;
    }

    void IsLobbyPong_Emit()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["socketIdOther"] = fSocketId_on;
        data["isLobby"] = isLobby.ToString();
        socket.Emit("isLobbyPong", new JSONObject(data));
    }

    void InvitedRoom_on(SocketIOEvent obj)
    {
        // Invites are ignored unless this client is in the lobby state; accepting one sets it to
        // 0, so further invites are dropped until a reject, cancel or reconnect sets it back to 1.
        if (stNodeSocketEmitterObj.isLobby == 0)
            return;

        stNodeSocketEmitterObj.isLobby = 0;

        InviteRoomDataAns ans = JsonUtility.FromJson<InviteRoomDataAns>(obj.data.ToString());
        fSocketId = ans.socketIdOther;
        roomNum = ans.room;

        // Stored globally because the game-room emitter reads mRankGameMode later, in
        // RoomJoinOther_on and StartGame.
        CGamePlayerMgr.GetInst().mRankGameMode = ans.gameMode;

        if (ans.gameMode == 0)
        {
            MainManager.main.InvitedMold.SetActive(true);
            // The room number is handed to the game-room emitter, whose RoomJoin_Emit sends it as
            // the room to join.
            MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().invitedRoomNum = ans.room;
            CBattleInvitedMold.cBattleInvited.Create(ans.nickName, ans.item, ans.missionType);
        }
        else
        {
            // Switching to mode 1 makes a later reject go through the rank-battle path.
            Set_GameMode(1);
            MainManager.main.mpCrankBattleInvitedMold.SetActive(true);
            MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().invitedRoomNum = ans.room;
            MainManager.main.mpCrankBattleInvitedMold.GetComponent<CRankBattleInvite>().Create(ans.nickName);
        }
    }

    public void InviteRoom_Emit()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["socketId"] = mSocketId;
        data["socketIdOther"] = fSocketId;
        // Room number and item come from the game room's roomCreate reply, so this runs only after
        // RoomCreate_on has stored them.
        data["room"] = MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().roomCreate_room.ToString();
        data["item"] = MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().roomItem_info;
        data["nickName"] = myNickname;
        data["gameMode"] = CGamePlayerMgr.GetInst().mRankGameMode.ToString();
        data["rank"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myRank.ToString();
        data["grage"] = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.myGrade.ToString();

        // Friend battles always send mission type "0", overwriting whatever was stored.
        if (CGamePlayerMgr.GetInst().mRankGameMode == 0)
            CGamePlayerMgr.GetInst().mBattleMissionType = "0";

        data["missionType"] = CGamePlayerMgr.GetInst().mBattleMissionType;

        if(isWaitingForInvite)
            socket.Emit("inviteRoom", new JSONObject(data));
    }

    /// <summary>
    /// Tells the inviter about the refusal and returns this client to the lobby state so new
    /// invites are accepted.
    /// </summary>
    public void RejectRoom_Emit()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["socketIdOther"] = fSocketId;
        data["nickName"] = myNickname;
        socket.Emit("rejectRoom", new JSONObject(data));

        if (mpGameMode == 0)
        {
            MainManager.main.InvitedMold.SetActive(false);
        }

        stNodeSocketEmitterObj.isLobby = 1;
    }

    void RejectRoom_on(SocketIOEvent obj)
    {
        RejectRoomAns ans = JsonUtility.FromJson<RejectRoomAns>(obj.data.ToString());
        // Both branches drop the game-room connection the inviter opened for the room; friend mode
        // shows the server message in the reject panel, rank mode lets the rank list handle the
        // refusal.
        if (mpGameMode == 0)
        {
            NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Disconnect();

            Debug.Log(ans.msg);

            if (MainManager.main.mpFriendFind.mpInvitorNoticePanel.activeInHierarchy)
            {
                MainManager.main.mpFriendFind.mpInvitorNoticePanel.SetActive(false);
            }
            MainManager.main.mpFriendFind.Open_RejectPanel(ans.msg);
        }
        else
        {
            NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Disconnect();

            MainManager.main.mpMultiBattleFieldMold.mpCMultiRankBattleListPanel.
                   GetComponent<CMultiRankBattleListPanel>().GetRejectMatching();
        }
    }

    public void Set_GameMode(int mode)
    {
        mpGameMode = mode;
    }

    /// <summary>
    /// Tells the invited player the invite is withdrawn, drops the game-room connection and returns
    /// this client to the lobby state.
    /// </summary>
    public void InviteRoomCancel_Emit()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["socketIdOther"] = fSocketId;

        socket.Emit("inviteRoomCancel", new JSONObject(data));
        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Disconnect();

        isLobby = 1;
    }

    void InviteRoomCancel_On(SocketIOEvent obj)
    {
        Debug.Log("isLobby" +isLobby);

        // On the invited side: reconnects the chat socket, re-enters the lobby state and closes
        // both invite panels. isInviteCancel is set on the game-room emitter before its Disconnect
        // call.
        stNodeSocketEmitterObj.socket.Connect();
        stNodeSocketEmitterObj.isLobby = 1;

        MainManager.main.InvitedMold.SetActive(false);
        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.isInviteCancel = true;
        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Disconnect();


        MainManager.main.mpCrankBattleInvitedMold.SetActive(false);

        if (MainManager.main.mpBattleFieldMold.mpRankBattleModePanel.activeInHierarchy)
        {
            MainManager.main.mpBattleFieldMold.mpRankBattleModePanel.SetActive(false);
        }
    }

    //BATTLE ROOM BEGIN
    public void GetBattleRoomList_Emit()
    {
        // Room-list request; the answer arrives as battleRoomList and is handled by
        // GetBattleRoomList_On.
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["zone"] = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        data["pid"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.id.ToString();
        data["nickName"] = myNickname;
        data["auth"] = CGamePlayerMgr.GetInst().mLoginAns.auth;

        socket.Emit("battleRoomList", new JSONObject(data));
    }

    void GetBattleRoomList_On(SocketIOEvent obj)
    {
        // The list is kept on the player manager as well as handed to the room list panel.
        CGamePlayerMgr.GetInst().battleRoomListAns = JsonUtility.FromJson<BattleRoomListAns>(obj.data.ToString());

        MainManager.main.cBattleFieldMold.mpRoomListPanel.SetCreateRoomList(CGamePlayerMgr.GetInst().battleRoomListAns);
    }

    public void CreateRoom_Emit(string roomType, string missionType, string betingItemType, string betingItemAmount)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["zone"] = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        data["pid"] = CGamePlayerMgr.GetInst().mLoginAns.result.info.id.ToString();
        data["nickName"] = myNickname;
        data["auth"] = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data["battleMode"] = roomType;
        data["missionType"] = missionType;
        data["giftType"] = betingItemType;
        data["giftCnt"] = betingItemAmount;
        // The player count is derived from the mode string; see GetTotalPlayerFromBattleMode.
        data["totPlayerCnt"] = GetTotalPlayerFromBattleMode(roomType).ToString();

        socket.Emit("createBattleRoom", new JSONObject(data));
        Debug.Log("Create Room Emit");

    }

    void CreateRoom_On(SocketIOEvent obj)
    {
        BattleRoomAns ans = JsonUtility.FromJson<BattleRoomAns>(obj.data.ToString());

    }

    /// <summary>
    /// Compares against the enum names: "vs1" gives 2, "vs2" gives 4, "vs3" gives 6, and any other
    /// string, including "competition", gives 4.
    /// </summary>
    private int GetTotalPlayerFromBattleMode(string battleMode)
    {
        if (battleMode.Equals(BATTLE_MODE.vs1.ToString()))
        {
            return 2;
        }

        if (battleMode.Equals(BATTLE_MODE.vs2.ToString()))
        {
            return 4;
        }

        if (battleMode.Equals(BATTLE_MODE.vs3.ToString()))
        {
            return 6;
        }

        return 4;
    }

    //BEGIN ENUM
    private enum BATTLE_MODE
    {
        vs1,
        vs2,
        vs3,
        competition,
    }

    private enum GIFT_TYPE
    {
        gt_coin,
        gt_cashPointFree,
        gt_none,
    }

    private enum MISSION_TYPE
    {
        escape,
        obstacle,
        golden_egg,
        block,
    }
    //END ENUM
    //BATTLE ROOM END
}
