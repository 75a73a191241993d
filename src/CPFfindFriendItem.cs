/*
 * One row in the friend search results. It shows a recommended player's character image and
 * nickname, and when the invite button is pressed it sends a friend.invite request for that
 * nickname. The server reply becomes a popup message: a confirmation on ok, otherwise a text
 * chosen from the failure reason.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using UnityEngine.UI;

public class CPFfindFriendItem : MonoBehaviour
{

    public Image charImage; //캐릭터 이미지
    public Text charName;   //캐릭터 이름

    public void Create()
    {
    }

    /// <summary>
    /// Loads the sprite at Images/Ranking/Char/ followed by the character id from Resources; if no
    /// sprite exists at that path, the image gets null.
    /// </summary>
    public void SetRecommendItem(RecommendedListAns.RecommendList tpRecommendList)
    {
        StringBuilder tpString = new StringBuilder();
        tpString.Append("Images/Ranking/Char/");
        tpString.Append(tpRecommendList.selectedCharacterId);
        charImage.sprite = Resources.Load<Sprite>(tpString.ToString());
        tpString = null;

        // The nickname shown here is what OnFriendInviteSendReq sends, so this must run before an
        // invite.
        charName.text = tpRecommendList.nickName;
    }

    //친구 신청
    public void SendInvite()
    {
        SoundController.Sound.Click();
        OnFriendInviteSendReq();
    }

    public void OnFriendInviteSendReq()
    {
        string targetUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _info = null;

        _info = new Dictionary<string, string>();
        FriendInviteSendReq _FriendInviteSendReq = new FriendInviteSendReq();


        _FriendInviteSendReq.method = "friend.invite";
        _FriendInviteSendReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        _FriendInviteSendReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        _FriendInviteSendReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        // The target player is identified by the displayed nickname text, not by an id.
        _FriendInviteSendReq.nickName = charName.text;

        string _postData = string.Empty;
        _postData = JsonUtility.ToJson(_FriendInviteSendReq);
        _info.Add("data", _postData);
        
        // The version field is added only for the exact version string 9.02.
        if (Application.version == "9.02")
        {
            _info.Add("version", Application.version);
        }
        
        CGameClient.GetInst().post(targetUrl, _info, this, new CGameClient.DataHandler(OnFriendInviteSendAns));
    }

    public void OnFriendInviteSendAns(string tJsonString)
    {
        FriendInviteSendAns _ans = JsonUtility.FromJson<FriendInviteSendAns>(tJsonString);

        // On ok a popup confirms the request; the row itself does not change, so the button stays
        // usable.
        if (_ans.status.Equals("ok"))
        {
            CErrorMsgMold _error = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            _error.SetErrorMsg("친구 신청을 보냈습니다.");
        }
        else
        {
            string _reason = _ans.reason;
            string _reasonText = string.Empty;

            CErrorMsgMold tpErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            // Each known reason code maps to its own message; any other code gets the generic
            // error text.
            if (_reason.Equals("no_nickName"))
            {
                _reasonText = "닉네임 미입력";
            }
            else if (_reason.Equals("myself"))
            {
                _reasonText = "자신의 닉네임을 입력했습니다.";
            }
            else if (_reason.Equals("no_friend"))
            {
                _reasonText = "해당하는 유저가 없습니다.";
            }
            else if (_reason.Equals("already_friend"))
            {
                _reasonText = "이미 친구리스트에 있습니다.";
            }
            else if (_reason.Equals("already_invite"))
            {
                _reasonText = "이미 신청을 보낸 유저입니다.";
            }
            else if (_reason.Equals("limit_friendCnt"))
            {
                _reasonText = "친구 수가 초과되었습니다.";
            }
            else
            {
                _reasonText = "예기치 못한 오류 발생";
            }

            tpErrorMsgMold.SetErrorMsg(_reasonText);
        }
    }
}
