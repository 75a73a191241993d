/*
 * Runs the friend battle setup panel. On Start it fills the bet item buttons from the login reward
 * table and disables them. A search posts the typed nickname; a successful answer for an online
 * friend stores their socket id and coin and cash, pings the lobby and resets the items.
 * FrifindPanel_SetBetingItems then swaps the search button for the invite button and locks the
 * friend info. Invite needs one bet toggle on, switches both the player manager and the socket
 * emitter to friend battle mode, connects the game room socket and starts the invitor notice.
 * Backing out or closing a rejection restores the search state.
 */
#pragma warning disable 0649
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class mpFriendFindPanel : MonoBehaviour
{
    public CMultiBattleFieldMold mpBattleFieldMold;

    public CBetingItem[] mpBetItems;
    public InputField mpFriendNameField;

    /// <summary>
    /// Copied from the login answer in SetItemListReq; mpBetItems must hold at least as many
    /// entries as this list.
    /// </summary>
    public LoginResult.TableList.LIstItemNetworkReward[] netWorkReward;

    public Button mpSearchBtn;
    public Button mpInviteBtn;

    public GameObject mpBackButton;     // 초대 취소를 위한 백버튼

    public ToggleGroup mpToggleGroup;
    public GameObject mpRejectPanel;
    public Text mpReject_msg;

    public GameObject mpNoticePanel;    
    public Text mpNotice_msg;           // 안내멘트
    public GameObject mpInvitorNoticePanel;
    public CInvitorNoticePanel scInvitorNotice;
    public Text mpInvitorNotice_msg;

    public GameObject fadeoutpanel;

    //---------------------------------
    public CSelectedFriendInfo mpSelectedFriendInfo;
    //---------------------------------

    int fCoin;
    int fCash;

    /// <summary>
    /// Never changed by the code here.
    /// </summary>
    public bool SearchCheck = false;  //친구 찾기를 돌렸는지 확인하는 bool값
    private void Start()
    {
        mpBattleFieldMold = mpBattleFieldMold.GetComponent<CMultiBattleFieldMold>();
        Create();
    }

    public void Create()
    {
        SetFalse_InteractableAll(false);
        SetItemListReq();
    }

    /// <summary>
    /// 초기 대결아이템 표기 부분
    /// </summary>
    private void SetItemListReq()
    {
        // Each reward's type, name and count is shown on the bet item with the same index.
        netWorkReward = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_network_reward;

        for (int i = 0; i < netWorkReward.Length; i++)
        {
            mpBetItems[i].BetingItemSet(netWorkReward[i].type, netWorkReward[i].name, netWorkReward[i].cnt);
        }
    }

    /// <summary>
    /// Clears every toggle first; mpBetItems must hold at least five entries, as the loop is fixed
    /// at five.
    /// </summary>
    public void SetFalse_InteractableAll(bool check)
    {
        mpToggleGroup.SetAllTogglesOff();

        for (int i = 0; i < 5; i++)
        {
            mpBetItems[i].SetInteractable(check);
        }
    }

    public void NoticePanel_Close()
    {
        SoundController.Sound.TabButtonClick();
        mpNoticePanel.SetActive(false);
    }

    /// <summary>
    /// 닉네임으로 친구 검색 - 검색 클릭 시
    /// </summary>
    public void OnClick_Search()
    {
        SoundController.Sound.TabButtonClick();
        // The nickname comes from mpSelectedFriendInfo's text, not from mpFriendNameField.
        string tempfNick = mpSelectedFriendInfo.mpCharNickname.text;

        // An empty name or the player's own nickname is rejected with a notice instead of a
        // request.
        if (tempfNick != string.Empty && CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName != tempfNick)
        {
            FriendSearchReq(tempfNick);
        }
        else
        {
            mpNoticePanel.SetActive(true);
            mpNotice_msg.text = "정확한 닉네임을 입력해주세요";
            Debug.Log("정확한 닉네임을 입력해주세요");
        }
    }

    /// <summary>
    /// 닉네임으로 개별ID 검색하여 가져오기
    /// </summary>
    /// <param name="nick"></param>
    private void FriendSearchReq(string nick)
    {
        string tBaseUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

       Dictionary<string, string> tReqData = null;

       tReqData = new Dictionary<string, string>();

        NetFriendSearchReq tReq = new NetFriendSearchReq();

        tReq.method = "net.nickName.search";
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.nickName = nick;

        string tEncData = string.Empty;
        tEncData = JsonUtility.ToJson(tReq);
        tReqData.Add("data", tEncData);

        if (Application.version == "9.02")
        {
            tReqData.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tBaseUrl, tReqData, this, OnFriendSearchAns);
    }

    private void OnFriendSearchAns(string tJsonString)
    {
       NetFriendSearchAns tAns = JsonUtility.FromJson<NetFriendSearchAns>(tJsonString);
        
        if (tAns.status.Equals("ok"))
        {
            // The friend's socket id is stored on the chat emitter before the offline check, so it
            // changes even when the friend is offline.
            MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().fSocketId = tAns.result.socketId;

            fCoin = tAns.result.coin;
            fCash = tAns.result.cashPoint;
            int isOffline = tAns.result.isOffline;
            // isOffline equal to 1 stops here with a notice; any other value continues to the
            // ping.
            if (isOffline == 1)
            {
                mpNoticePanel.SetActive(true);
                mpNotice_msg.text = "상대가 접속중이지 않습니다.";
                Debug.Log("상대가 접속중이지 않습니다.");
            }
            else
            {
                Invoke_pingEmint();

                // Create disables the bet items and reloads them from the reward table.
                Create();
            }
        }
        else
        {
            Debug.Log(tAns.reason);

            string reason = tAns.reason;
            string tMsg = tAns.result.msg;

            // The panel opens for every failure; reasons other than the three below keep the
            // previous notice text.
            mpNoticePanel.SetActive(true);

            if (reason.Equals("lack_hp"))
            {
                mpNotice_msg.text = tMsg;
            }
            else if (reason.Equals("lack_hp_other"))
            {
                mpNotice_msg.text = tMsg;
            }
            else if (reason.Equals("no_connect"))
            {
                mpNotice_msg.text = tMsg;
            }
        }
    }

    /// <summary>
    /// 친구번호 검색 후 몰드 Open_this에서 호출됨.
    /// </summary>
    public void FrifindPanel_SetBetingItems()
    {
        // Uses coin and cash cached by the last successful search; both are 0 before any search.
        SetBetingItems(fCoin, fCash);
    }

    private void SetBetingItems(int Coin, int Cash)
    {
        int coin = CGamePlayerMgr.GetInst().mLoginAns.result.info.coin;
        int cash = CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint;

        int mycoin = Coin;
        int mycash = Cash;

        mpSearchBtn.gameObject.SetActive(false);
        mpInviteBtn.gameObject.SetActive(true);

        mpSelectedFriendInfo.ChangeLock();
    }

    public void OnClick_Invite()    // 방만들기로 변경
    {
        SoundController.Sound.TabButtonClick();

        // The invite goes ahead only when a bet toggle is on, otherwise an error popup appears.
        if (!mpToggleGroup.AnyTogglesOn())
        {
            CErrorMsgMold tObj = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tObj.SetErrorMsg("대결 상품을 선택해 주세요");
        }
        else
        {
            // Both the player manager and the socket emitter get the same mode before the room
            // socket connects.
            CGamePlayerMgr.GetInst().mRankGameMode = (int)GameDefinePF_Info.eRankGameMode.FriendBattleMode;
            NodeChatSocketEmitter.stNodeSocketEmitterObj.mpGameMode = (int)GameDefinePF_Info.eRankGameMode.FriendBattleMode;

            MainManager.main.GameRoomIOSocketConnect();
            mpInvitorNoticePanel.SetActive(true);
            scInvitorNotice.SetReaminTime();
        }
    }

    /// <summary>
    /// 핑 돌리기
    /// </summary>
    private void Invoke_pingEmint()
    {
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().IsLobbyPing_Emit();
    }

    /// <summary>
    /// Reverses SetBetingItems: clears and unlocks the name field, disables bet items, shows search
    /// instead of invite and unlocks the friend info.
    /// </summary>
    public void OnClick_BackFromInviteState()
    {
        SoundController.Sound.TabButtonClick();

        mpFriendNameField.text = string.Empty;

        mpFriendNameField.interactable = true;
        SetFalse_InteractableAll(false);

        mpSearchBtn.gameObject.SetActive(true);
        mpInviteBtn.gameObject.SetActive(false);

        mpSelectedFriendInfo.ChangeLockOff();
    }

    public void Open_RejectPanel(string msg)
    {
        mpRejectPanel.SetActive(true);
        mpReject_msg.text = msg;
    }

    public void Close_RejectPanel()
    {
        SoundController.Sound.TabButtonClick();

        mpRejectPanel.SetActive(false);

        // Closing a rejection also returns the panel to the search state.
        OnClick_BackFromInviteState();
    }
}
