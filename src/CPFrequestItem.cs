/*
 * One row of the incoming friend requests. It shows the sender's picture and nickname, keeps the
 * sender's zone_pid, and posts friend.invite.accept or friend.invite.reject with it when the
 * player taps accept or reject. On ok the row shows a popup and asks the parent
 * CRequestFriendsListPanel to reload, which replaces this row. Any failure is written only to the
 * debug log, so the player sees no change.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CPFrequestItem : MonoBehaviour
{
    //charImage, charName, mpCRequestFriendsListPanel, mpInviteList, tZone_pid
    public Image charImage;     //프로필 이미지
    public Text charName;       //유저 이름


    //요청을 위해 존아이디에 접근
    private string tZone_pid = string.Empty;
    /// <summary>
    /// Set through SetRequestListPanel; both ok handlers call RefreshRequestList on it, so it must
    /// be set before the player taps a button.
    /// </summary>
    private CRequestFriendsListPanel mpCRequestFriendsListPanel;

    private List<FriendInviteAcceptAns.InviteList> mpInviteList;

    public void SetRequestListPanel(CRequestFriendsListPanel tpCRequestFriendsListPanel)    //친구신청 리스트 참조
    {
        mpCRequestFriendsListPanel = tpCRequestFriendsListPanel;
    }


    /// <summary>
    /// Stores the sender's zone_pid for both requests and loads the picture from
    /// Images/Ranking/Char/ plus the character id.
    /// </summary>
    public void SetRequestItem(FriendRequestAns.InviteList tInviteList)
    {
        tZone_pid = tInviteList.zone_pid;

        StringBuilder _tempString = new StringBuilder();
        _tempString.Append("Images/Ranking/Char/");
        _tempString.Append(tInviteList.selectedCharacterId);
        charImage.sprite = Resources.Load<Sprite>(_tempString.ToString());
        _tempString = null;

        charName.text = tInviteList.nickName;
    }

    //친구요청 수락
    public void InviteAccept()
    {
        SoundController.Sound.Click();
        OnFriendInviteAcceptReq();
    }

    //친구요청 거절
    public void InviteReject()
    {
        SoundController.Sound.Click();
        OnFriendInviteRejectReq();
    }

    
    /// <summary>
    /// 친구 요청을 수락하는 부분
    /// </summary>
    private void OnFriendInviteAcceptReq()
    {
        string targetUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _info = null;

        _info = new Dictionary<string, string>();
        FriendInviteAcceptReq _FriendInviteAcceptReq = new FriendInviteAcceptReq();


        _FriendInviteAcceptReq.method = "friend.invite.accept";
        _FriendInviteAcceptReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        _FriendInviteAcceptReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        _FriendInviteAcceptReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        // Names the request by the sender's zone_pid stored in SetRequestItem.
        _FriendInviteAcceptReq.zone_otherId = tZone_pid;

        string _postData = string.Empty;
        _postData = JsonUtility.ToJson(_FriendInviteAcceptReq);
        _info.Add("data", _postData);
        

        // The version field is added only for the exact version string 9.02.
        if (Application.version == "9.02")
        {
            _info.Add("version", Application.version);
        }

        CGameClient.GetInst().post(targetUrl, _info, this, new CGameClient.DataHandler(OnFriendInviteAcceptAns));
    }

    private void OnFriendInviteAcceptAns(string tJsonString)
    {
        FriendInviteAcceptAns _ans = JsonUtility.FromJson<FriendInviteAcceptAns>(tJsonString);

        if (_ans.status.Equals("ok"))
        {
            CErrorMsgMold _error = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            _error.SetErrorMsg("친구 요청을 수락했습니다.");

            // Reloading the request list removes this row once the server has accepted.
            mpCRequestFriendsListPanel.RefreshRequestList();
        }
        else
        {
            // Failure reasons are only logged; no popup appears and the row stays in place.
            string _reason = _ans.reason;

            if (_reason.Equals("no_zone_otherId"))
            {
                Debug.Log("상대의 정보가 잘못 입력됐습니다.");
            }
            else if (_reason.Equals("no_invite"))
            {
                Debug.Log("초대한 기록이 없습니다.");
            }
            else if (_reason.Equals("limit_friendCnt"))
            {
                Debug.Log("친구 수가 가득 찼습니다.");
            }
            else if (_reason.Equals("limit_friendCntOther"))
            {
                Debug.Log("상대의 친구 수가 가득 찼습니다.");
            }
            else
            {
                Debug.Log(_reason);
            }
        }
    }

    /// <summary>
    /// 친구 요청 왔을 때 거절하는 부분
    /// </summary>
    private void OnFriendInviteRejectReq()
    {
        string targetUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _info = null;

        _info = new Dictionary<string, string>();
        FriendInviteRejectReq _FriendInviteRejectReq = new FriendInviteRejectReq();


        _FriendInviteRejectReq.method = "friend.invite.reject";
        _FriendInviteRejectReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        _FriendInviteRejectReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        _FriendInviteRejectReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        // Uses the same stored zone_pid as the accept path.
        _FriendInviteRejectReq.zone_otherId = tZone_pid;

        string _postData = string.Empty;
        _postData = JsonUtility.ToJson(_FriendInviteRejectReq);
        _info.Add("data", _postData);
        
        if (Application.version == "9.02")
        {
            _info.Add("version", Application.version);
        }

        CGameClient.GetInst().post(targetUrl, _info, this, new CGameClient.DataHandler(OnFriendInviteRejectAns));
    }

    private void OnFriendInviteRejectAns(string tJsonString)
    {
        FriendInviteRejectAns _ans = JsonUtility.FromJson<FriendInviteRejectAns>(tJsonString);

        if (_ans.status.Equals("ok"))
        {
            CErrorMsgMold _error = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            _error.SetErrorMsg("친구 요청을 거절했습니다.");

            // Reloading after a reject also removes this row from the list.
            mpCRequestFriendsListPanel.RefreshRequestList();
        }
        else
        {
            // Checked against the same reason codes as the accept reply; unknown codes are logged
            // as received.
            string _reason = _ans.reason;

            if (_reason.Equals("no_zone_otherId"))
            {
                Debug.Log("상대의 정보가 잘못 입력됐습니다.");
            }
            else if (_reason.Equals("no_invite"))
            {
                Debug.Log("초대한 기록이 없습니다.");
            }
            else if (_reason.Equals("limit_friendCnt"))
            {
                Debug.Log("친구 수가 가득 찼습니다.");
            }
            else if (_reason.Equals("limit_friendCntOther"))
            {
                Debug.Log("상대의 친구 수가 가득 찼습니다.");
            }
            else
            {
                Debug.Log(_reason);
            }
        }
    }
}
