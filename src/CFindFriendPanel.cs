/*
 * Searches for a player by nickname and shows the outcome. Create resets the panel and fills the
 * recommended list, and SearchFriend sends a request only when the nickname is not empty.
 * OnSearchFriendReq posts that request to the zone's API. OnSearchFriendAns runs as the post
 * callback: it either shows the found player in the single result item or shows a message chosen
 * by the server's reason code. The input hint, the result item and the no-result text are toggled
 * together, so only the relevant ones appear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CFindFriendPanel : MonoBehaviour
{
    CFriendsListMold mpCFriendsListMold;

    // 친구 찾기 창
    public Text mpNicknameInputField_Text;
    public InputField mpInputField;
    public Text mpInputInfo;

    public Text mpNoSearchInfo;
    public CSearchFriendItem mpCSearchFriendItem;

    public CRecommendedFriendsList mpCRecommendedFriendsList;

    public void SetFriendListPanel(CFriendsListMold tpCFriendsListMold)
    {
        mpCFriendsListMold = tpCFriendsListMold;
    }

    public void SearchFriend()
    {
        SoundController.Sound.Click();
        string nickName = mpNicknameInputField_Text.text;

        // An empty field sends nothing and leaves the panel as it is.
        if(nickName == string.Empty)
        {

        }
        else
        {
            OnSearchFriendReq();
        }
    }

    /// <summary>
    /// Puts the panel back in its starting state: empty input, hint visible, no result or error
    /// shown. It then rebuilds the recommended list.
    /// </summary>
    public void Create()
    {
        mpInputField.text = string.Empty;

        mpInputInfo.gameObject.SetActive(true);
        mpNoSearchInfo.gameObject.SetActive(false);
        mpCSearchFriendItem.gameObject.SetActive(false);

        gameObject.SetActive(true);
        mpCRecommendedFriendsList.Create();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnSearchFriendReq()
    {
        // The request uses the zone answer's API URL plus the player id, zone and auth token held
        // by CGamePlayerMgr, so login and zone selection must have finished first.
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> data = null;
        data = new Dictionary<string, string>();

        FriendsFindReq mpFriendsFindReq = new FriendsFindReq();
        mpFriendsFindReq.method = "friend.search";
        mpFriendsFindReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        mpFriendsFindReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        mpFriendsFindReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        mpFriendsFindReq.nickName = mpNicknameInputField_Text.text;

        string json = string.Empty;
        json = JsonUtility.ToJson(mpFriendsFindReq);

        // The request object goes as JSON in the data form field. The version field is added only
        // when the app version equals that exact string.
        data.Add("data", json);
        if (Application.version == "9.02")
        {
            data.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, data, this, OnSearchFriendAns);
    }

    public void OnSearchFriendAns(string tJsonString)
    {
        FriendsFindAns mpFriendsFindAns = JsonUtility.FromJson<FriendsFindAns>(tJsonString);

        if(mpFriendsFindAns.status.Equals("ok"))
        {
            // 찾은 친구 목록 띄우기.
            mpInputInfo.gameObject.SetActive(true);
            mpCSearchFriendItem.gameObject.SetActive(true);
            mpNoSearchInfo.gameObject.SetActive(false);
            mpCSearchFriendItem.SetFindFriend(mpFriendsFindAns.result.friend.selectedCharacterId, mpFriendsFindAns.result.friend.nickName);
        }
        else // 못찾을 경우, 에러메시지
        {
            mpInputInfo.gameObject.SetActive(false);
            mpCSearchFriendItem.gameObject.SetActive(false);
            mpNoSearchInfo.gameObject.SetActive(true);

            // A reason not handled below is only logged, so the no-result text keeps whatever
            // message it showed last.
            string tReason = mpFriendsFindAns.reason;
            if(tReason.Equals("no_nickName"))
            {
                Debug.Log("닉네임 미입력");
                mpNoSearchInfo.text = "정확한 닉네임을 입력해주세요.";
            }
            else if(tReason.Equals("myself"))
            {
                Debug.Log("자신의 닉네임을 입력했습니다.");
                mpNoSearchInfo.text = "자신의 닉네임을 입력했습니다.";
            }
            else if (tReason.Equals("no_friend"))
            {
                Debug.Log("해당하는 유저가 없습니다.");
                mpNoSearchInfo.text = "해당하는 유저가 없습니다.";
            }
            else if (tReason.Equals("already_friend"))
            {
                Debug.Log("이미 친구리스트에 있습니다.");
                mpNoSearchInfo.text = "이미 친구리스트에 있습니다.";
            }
            else if (tReason.Equals("already_invite"))
            {
                Debug.Log("이미 신청을 보낸 유저입니다.");
                mpNoSearchInfo.text = "이미 신청을 보낸 유저입니다.";
            }
            else
            {
                Debug.Log("예기치 못한 오류");
            }

 
        }
    }

}
