/*
 * Shows a found user's character portrait and nickname and lets the player send that user a friend
 * invite. SetFindFriend fills and shows the row. SendInvite plays a click and posts
 * "friend.invite" with the displayed nickname, so the row must be filled first. The reply handler
 * opens a message popup on success and on failure: a confirmation text when the invite is sent, or
 * a text chosen from the server's reason code.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CSearchFriendItem : MonoBehaviour
{
    public Image charImage;
    public Text charName;

    private int selectedCharId = 1002;


    public void SetFindFriend(int charid, string nickname)
    {
        StringBuilder tImagePath_SB = new StringBuilder();
        // The portrait path is this folder plus the id, e.g. charid 7 loads
        // "Images/Ranking/Char/7"; if no sprite is there Resources.Load returns null and the image
        // has no sprite.
        tImagePath_SB.Append("Images/Ranking/Char/");
        tImagePath_SB.Append(charid);

        charImage.sprite = Resources.Load<Sprite>(tImagePath_SB.ToString());
        charName.text = nickname;

        gameObject.SetActive(true);
    }

    //리스트 아이템에서 친구 신청 버튼 눌렀을 시 신청 보내기
    public void SendInvite()
    {
        SoundController.Sound.Click();
        OnFriendInviteSendReq();
    }
    public void OnFriendInviteSendReq()
    {
        // 서버의 API 주소를 가져옴.
        string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //---------------------------------------
        // 친구 요청 보내기에서 사용할 json 데이터 구성.
        Dictionary<string, string> tDic = null;
        tDic = new Dictionary<string, string>();

        //-----------------------
        FriendInviteSendReq tData = new FriendInviteSendReq();

        tData.method = "friend.invite";
        tData.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;

        tData.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tData.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        // The invite targets whatever nickname the row currently displays, not an id.
        tData.nickName = charName.text;
        //-----------------------


        //-----------------------
        // JSON 형식으로 변환.
        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tData);

        tDic.Add("data", tJsonString);

        if (Application.version == "9.02")
        {
            tDic.Add("version", Application.version);

        }
        //----------------------

        // 요청 수행
        CGameClient.GetInst().post(tUrl, tDic, this,
            new CGameClient.DataHandler(OnFriendInviteSendAns));
    }

    public void OnFriendInviteSendAns(string tJsonString)
    {
        FriendInviteSendAns tData = JsonUtility.FromJson<FriendInviteSendAns>(tJsonString);

        if (tData.status.Equals("ok"))
        {
            // The error-message prefab also carries the success notice.
            CErrorMsgMold tErrorMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tErrorMsg.SetErrorMsg("친구 신청을 보냈습니다.");
        }
        else
        {
            string tReason = tData.reason;

            string tErrorText = string.Empty;

            // Created before the reason is matched, so every failure shows a popup.
            CErrorMsgMold tErrorMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            // Reason codes are compared exactly and case-sensitively; a code not in this chain
            // falls through to the generic text.
            if (tReason.Equals("no_nickName"))
            {
                tErrorText = "닉네임 미입력";
            }
            else if (tReason.Equals("myself"))
            {
                tErrorText = "자신의 닉네임을 입력했습니다.";
            }
            else if (tReason.Equals("no_friend"))
            {
                tErrorText = "해당하는 유저가 없습니다.";
            }
            else if (tReason.Equals("already_friend"))
            {
                tErrorText = "이미 친구리스트에 있습니다.";
            }
            else if (tReason.Equals("already_invite"))
            {
                tErrorText = "이미 신청을 보낸 유저입니다.";
            }
            else if (tReason.Equals("limit_friendCnt"))
            {
                tErrorText = "친구 수가 초과되었습니다.";
            }
            else
            {
                tErrorText = "예기치 못한 오류 발생";
            }


            tErrorMsg.SetErrorMsg(tErrorText);
        }

    }
}
