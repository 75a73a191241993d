/*
 * One row of the friend list. SetItem fills it from a server record: picture, nickname, online
 * state and the heart cooldown. It also keeps the friend's zone_pid and picture path for later.
 * The delete, battle and heart buttons open popups owned by the parent CFriendsListPanel and point
 * each popup back at this row. The remove and heart requests send the stored zone_pid, and on
 * success they reload the whole list through the panel, which destroys this row. SendBattleReq
 * hands the friend to the multiplayer battle field and leaves the friend list.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CPFfriendItem : MonoBehaviour
{
    //charImage, charState, isOnline, charName, btn_Delete, btn_Vs, btn_Heart,
    //mpHeartLock, mpHeartLock_TimeText, mpHeartSendText, mpOfflinePanel,
    //charImagePath, mpCFriendsListPanel, tZone_pid
    public Image charImage;                 //프로필 이미지
    public Text charState;                  //접속 상태
    public bool isOnline;                   //온라인 상태
    public Text charName;                   //유저 닉네임
    public Button btn_Delete,btn_Vs,btn_Heart;          //유저 제거 버튼, 대전버튼, 하트 보내기

    public GameObject mpHeartLock;          //하트 시간 잠금시 생기는 자물쇠 이미지
    public Text mpHeartLock_TimeText;       //하트 남은 시간이 온라인 일때 생기는 텍스트

    public GameObject mpHeartSendText;      //하트 보내기 가능 일때 생기는 텍스트
    public GameObject mpOfflinePanel;       //오프라인시에 생기는 비활성화 된 패널

    /// <summary>
    /// Set by the panel right after the row is created; every button handler here dereferences it.
    /// </summary>
    private CFriendsListPanel mpCFriendsListPanel;          //친구 리스트
    /// <summary>
    /// Kept so SendBattleReq can pass the same picture to the battle field.
    /// </summary>
    private string charImagePath = string.Empty;            //캐릭터 이미지가 있는 경로
    /// <summary>
    /// Filled by SetItem from the friend's zone_pid and sent as zone_otherId by the remove and
    /// heart requests.
    /// </summary>
    private string tZone_pid = string.Empty;                //존 아이디

    public void Create()
    {
    }

    //친구리스트 참조 함수
    public void SetCFriendsListPanel(CFriendsListPanel tpCFriendsListPanel)
    {
        mpCFriendsListPanel = tpCFriendsListPanel;
    }

    //캐릭터 아이템을 세팅해주는 곳
    public void SetItem(FriendsListAns.FriendsList tpFriendsList)
    {
        tZone_pid = tpFriendsList.zone_pid;

        StringBuilder _picBuild = new StringBuilder();
        _picBuild.Append("Images/Ranking/Char/");
        _picBuild.Append(tpFriendsList.selectedCharacterId);
        charImagePath = _picBuild.ToString();
        charImage.sprite = Resources.Load<Sprite>(_picBuild.ToString());
        _picBuild = null;

        charName.text = tpFriendsList.nickName;

        // Only isConnect equal to 1 counts as online; any other value shows the row as offline and
        // hides the battle button.
        if (tpFriendsList.isConnect == 1)
        {
            charState.text = "● 온라인";
            charState.color = Color.green;
            btn_Vs.gameObject.SetActive(true);
            mpOfflinePanel.SetActive(false);
        }
        else
        {
            charState.text = "● 오프라인";
            charState.color = Color.red;
            btn_Vs.gameObject.SetActive(false);
            mpOfflinePanel.SetActive(true);
        }

        // A leftTime of zero or less means a heart can be sent now.
        if (tpFriendsList.leftTime <= 0)
        {
            btn_Heart.interactable = true;
            mpHeartSendText.SetActive(true);
            mpHeartLock.SetActive(false);
        }
        else
        {
            StringBuilder _String = new StringBuilder();
            mpHeartSendText.SetActive(false);
            btn_Heart.interactable = false;
            mpHeartLock.SetActive(true);

            // Remaining seconds become whole hours plus one: 5400 gives 5400/3600 = 1, shown as 2;
            // 3600 also shows 2, and anything under an hour shows 1.
            int _temp = tpFriendsList.leftTime;
            int _temp2 = _temp / 3600;
            _temp2++;
            _String.Append(_temp2);
            _String.Append("시간");

            mpHeartLock_TimeText.text = _String.ToString();
        }
    }

    public void Click_Delete()
    {
        SoundController.Sound.Click();
        // Fills the delete popup with the nickname, then stores this row in it so the popup works
        // on this friend.
        mpCFriendsListPanel.mpCDeleteInfoPanel.PanelSetting(this.charName.text);    //친구 제거를 위해 팝업을 여는 함수
        mpCFriendsListPanel.mpCDeleteInfoPanel.mpCPFfriendItem = this;
    }

    public void Click_Battle()
    {
        SoundController.Sound.Click();

        // Sets the shared battle mission type to 0 before the battle popup opens.
        CGamePlayerMgr.GetInst().mBattleMissionType = "0";
        mpCFriendsListPanel.mpCBattleInfoPanel.PanelSetting(this.charName.text); //친구 대전을 위해 팝업을 여는 함수
        mpCFriendsListPanel.mpCBattleInfoPanel.mpCPFfriendItem = this;
    }


    public void Click_SendHeart()
    {
        SoundController.Sound.Click();

        // Fills the heart popup with the nickname and, on the next line, links the popup to this
        // row.
        mpCFriendsListPanel.mpCSendHeartInfoPanel.PanelSetting(this.charName.text); //친구 하트 보내기 팝업
        mpCFriendsListPanel.mpCSendHeartInfoPanel.mpCPFfriendItem = this;
    }

    private int SetHeartCoolTime(int pTime)
    {
        int _temp = pTime / 3600;
        _temp++;

        return _temp;
    }

    /// <summary>
    /// Posts friend.remove for the friend whose zone_pid SetItem stored, using the same session
    /// fields as the other requests.
    /// </summary>
    public void OnFriendRemoveReq()
    {
        string targetUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _info = null;

        _info = new Dictionary<string, string>();
        FriendRemoveReq _FriendRemoveReq = new FriendRemoveReq();


        _FriendRemoveReq.method = "friend.remove";
        _FriendRemoveReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        _FriendRemoveReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        _FriendRemoveReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        _FriendRemoveReq.zone_otherId = tZone_pid;

        string _postData = string.Empty;
        _postData = JsonUtility.ToJson(_FriendRemoveReq);
        _info.Add("data", _postData);
        

        // The version field is added only for the exact version string 9.02.
        if (Application.version == "9.02")
        {
            _info.Add("version", Application.version);
        }

        CGameClient.GetInst().post(targetUrl, _info, this, new CGameClient.DataHandler(OnFriendRemoveAns));
    }

    private void OnFriendRemoveAns(string tJsonString)
    {
        FriendRemoveAns _ans = JsonUtility.FromJson<FriendRemoveAns>(tJsonString);

        // Success reloads the whole list, which destroys this row along with the others.
        if (_ans.status.Equals("ok"))
        {
            mpCFriendsListPanel.RefreshFriendsList();
        }
        else
        {
            string _reason = _ans.reason;
            string _reasonText = string.Empty;
            
            CErrorMsgMold tpErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            // Known reasons get their own popup text; any other reason gets the generic error.
            if (_reason.Equals("no_zone_otherId"))
            {
                _reasonText = "상대 정보 누락";
            }
            else if (_reason.Equals("no_friend"))
            {
                _reasonText = "제거 할 친구가 없습니다.";
            }
            else
            {
                _reasonText = "예기치 못한 오류 발생";
            }

            tpErrorMsgMold.SetErrorMsg(_reasonText);
        }
    }

    /// <summary>
    /// Posts friend.hp.send to the stored friend. On success the list reloads, so this row is
    /// rebuilt from the server's fresh leftTime.
    /// </summary>
    public void OnFriendSendHeartReq()
    {
        string targetUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _info = null;

        _info = new Dictionary<string, string>();
        FriendSendHeartReq _FriendSendHeartReq = new FriendSendHeartReq();


        _FriendSendHeartReq.method = "friend.hp.send";
        _FriendSendHeartReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        _FriendSendHeartReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        _FriendSendHeartReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        _FriendSendHeartReq.zone_otherId = tZone_pid;

        string _postData = string.Empty;
        _postData = JsonUtility.ToJson(_FriendSendHeartReq);
        _info.Add("data", _postData);

        
        if (Application.version == "9.02")
        {
            _info.Add("version", Application.version);
        }

        CGameClient.GetInst().post(targetUrl, _info, this, new CGameClient.DataHandler(OnFriendSendHeartAns));
    }

    private void OnFriendSendHeartAns(string tJsonString)
    {
        FriendSendHeartAns _ans = JsonUtility.FromJson<FriendSendHeartAns>(tJsonString);

        if (_ans.status.Equals("ok"))
        {
            mpCFriendsListPanel.RefreshFriendsList();
        }
        else
        {
            string _reason = _ans.reason;
            string _reasonText = string.Empty;
            
            CErrorMsgMold tpErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            // Reason codes are matched in order; anything not listed falls to the generic message.
            if (_reason.Equals("no_zone_otherId"))
            {
                _reasonText = "상대 정보 누락";
            }
            else if (_reason.Equals("no_friend"))
            {
                _reasonText = "잘못된 대상에게 하트를 보냈습니다.";
            }
            else if (_reason.Equals("limit_time"))
            {
                _reasonText = "발송 가능한 시간에 다시 시도 해주세요";
            }
            else
            {
                _reasonText = "예기치 못한 오류 발생";
            }

            tpErrorMsgMold.SetErrorMsg(_reasonText);
        }
    }



    /// <summary>
    /// Passes this friend's picture path and nickname to the battle field's selected-friend slot,
    /// then opens the battle field menu, switches it to friend battle mode, sets game mode 0 on the
    /// chat socket, starts the search and closes the friend list, in that order.
    /// </summary>
    public void SendBattleReq()
    {
        // Filled in first, so the friend is already set when the search starts below.
        mpCFriendsListPanel.multiBattleFieldMold.CmpFriendFindPanel.mpSelectedFriendInfo.SetFriendInfo(this.charImagePath, this.charName.text);

        MainManager.main.OnClickMenu_BattleField();
        mpCFriendsListPanel.multiBattleFieldMold.OnClickBtn_FriendBattleMode();
        NodeChatSocketEmitter.stNodeSocketEmitterObj.Set_GameMode(0);
        mpCFriendsListPanel.multiBattleFieldMold.CmpFriendFindPanel.OnClick_Search();
        MainManager.main.FriendListClose();
    }
}
