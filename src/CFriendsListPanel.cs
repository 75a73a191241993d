/*
 * Loads the player's friend list from the game server and rebuilds a scrolling list of friend rows
 * from it. Create caches the content transform and sends a friend.list request. OnFriendListAns
 * receives the reply, clears the old rows, creates one CPFfriendItem per friend and writes the
 * count as loaded/maximum. Each row gets a reference back to this panel, so it can reach the
 * popups and battle field held here and call RefreshFriendsList after a remove or a sent heart.
 * Create must run before RefreshFriendsList or OnFriendListAns, because both use the cached
 * transform.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using UnityEngine.UI;

public class CFriendsListPanel : MonoBehaviour
{

    private CFriendsListMold mpCFriendsListMold;                //친구 리스트 옆 타이틀 몰드
    public CDeleteInfoPanel mpCDeleteInfoPanel;                 //친구 제거 팝업
    public CSendHeartInfoPanel mpCSendHeartInfoPanel;           //친구 하트 보내기 팝업
    public CBattleInfoPanel mpCBattleInfoPanel;                 //공덕치 시 나타나느 팝업
    public CBattleFieldMold mpCBattleFieldMold;                 //배틀필드

    public CMultiBattleFieldMold multiBattleFieldMold;

    /// <summary>
    /// Copy of the friends from the latest non-empty ok reply; an empty reply leaves it as it was.
    /// </summary>
    private List<FriendsListAns.FriendsList> mpFriendsList;

    public GameObject mpContent;                                //컨텐츠
    /// <summary>
    /// Assigned only in Create and null until then.
    /// </summary>
    private Transform mpContent_Transform;                      //컨텐츠 트랜스폼 값

    public Text mpfriendsCnt_Text;                              //친구수 반영되는 텍스트
    public Text mpInfoText;                                     //친구가 없을때 표현되는 텍스트

    public void SetFriendListPanel(CFriendsListMold tpCFriendsListMold)
    {
        mpCFriendsListMold = tpCFriendsListMold;
    }

    public void Create()
    {
        this.gameObject.SetActive(true);                            //친구 목록 활성화
        // Cached because the reply handler and RefreshFriendsList both read it after the request
        // returns.
        mpContent_Transform = mpContent.transform;

        OnFriendListReq();  //친구 리스트 요청 함수
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }



    /// <summary>
    /// Builds a friend.list request from the session held by CGamePlayerMgr (player id, zone,
    /// auth), serializes it to JSON under the form key data, and posts it to the zone's API URL
    /// with OnFriendListAns as the reply handler.
    /// </summary>
    public void OnFriendListReq()
    {
        // targetURL
        string targetUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        // _info
        Dictionary<string, string> _info = null;

        // req
        _info = new Dictionary<string, string>();
        FriendsListReq _friendsListReq = new FriendsListReq();

        _friendsListReq.method = "friend.list";
        _friendsListReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        _friendsListReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        _friendsListReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        // data
        string _postData = string.Empty;
        _postData = JsonUtility.ToJson(_friendsListReq);
        _info.Add("data", _postData);
        
        // The version field is added only when the app version string is exactly 9.02; any other
        // version posts data alone.
        if (Application.version == "9.02")
        {
            _info.Add("version", Application.version);
        }
        
        CGameClient.GetInst().post(targetUrl, _info, this, new CGameClient.DataHandler(OnFriendListAns));
    }

    public void OnFriendListAns(string tJsonString)
    {
        FriendsListAns _ans = JsonUtility.FromJson<FriendsListAns>(tJsonString);

        // Any status other than ok only logs the reason, so the old rows and count stay on screen.
        if (_ans.status == "ok")
        {
            if (_ans.result.friendList.Length > 0)
            {
                mpInfoText.gameObject.SetActive(false);

                int _listsize = _ans.result.friendList.Length;

                /////////////////////////////////////////////////////////
                mpFriendsList = new List<FriendsListAns.FriendsList>();

                // Unity's Destroy is deferred to the end of the frame, so childCount and
                // GetChild(i) stay valid while the loop walks every old row.
                int _contentChildCount = mpContent_Transform.childCount;
                if (_contentChildCount > 0)
                {
                    for (int i = 0; i < _contentChildCount; i++)
                    {
                        Destroy(mpContent_Transform.GetChild(i).gameObject);
                    }
                }
                /////////////////////////////////////////////////////////
                mpFriendsList.Clear();
                mpFriendsList = new List<FriendsListAns.FriendsList>();

                for (int i = 0; i < _listsize; i++)
                {
                    mpFriendsList.Add(_ans.result.friendList[i]);
                }

                if (mpFriendsList.Count > 0)
                {
                    // Height grows by 130 units per friend, so 4 friends give 520 and the scroll
                    // area fits every row; the width delta stays 0.
                    mpContent_Transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 130 * _listsize);

                    for (int i = 0; i < _listsize; i++)
                    {
                        CPFfriendItem _CPFfriendItem = Instantiate(CGamePFDataMgr.GetInst().PFfriendItem);

                        _CPFfriendItem.transform.SetParent(mpContent_Transform);
                        _CPFfriendItem.SetItem(mpFriendsList[i]);
                        _CPFfriendItem.SetCFriendsListPanel(this);
                    }
                }

                // Moves the content back to its origin so the rebuilt list shows from the top.
                mpContent_Transform.localPosition = new Vector3(0, 0, 0);

                // Shows the count as loaded/maximum: 12 friends with a cap of 50 give 12/50.
                StringBuilder _countString = new StringBuilder();
                _countString.Append(mpFriendsList.Count);
                _countString.Append("/");
                _countString.Append(_ans.result.friendCntMax);
                mpfriendsCnt_Text.text = _countString.ToString();
            }
            else
            {
                // Empty list: shows the no-friends message, removes any old rows and writes 0
                // against the server's cap.
                mpInfoText.gameObject.SetActive(true);

                for (int i = 0; i < mpContent_Transform.childCount; i++)
                {
                    Destroy(mpContent_Transform.GetChild(i).gameObject);
                }

                mpInfoText.text = "친구 목록에 친구가 없습니다.";

                StringBuilder _countString = new StringBuilder();
                _countString.Append(0);
                _countString.Append("/");
                _countString.Append(_ans.result.friendCntMax);
                mpfriendsCnt_Text.text = _countString.ToString();
            }

        }
        else
        {
            Debug.Log(_ans.reason);
        }
    }

    /// <summary>
    /// Removes the current rows right away and asks the server for a fresh list; new rows appear
    /// when OnFriendListAns runs.
    /// </summary>
    public void RefreshFriendsList()
    {
        int _contentChildCount = mpContent_Transform.childCount;
        if (_contentChildCount > 0)
        {
            for (int i = 0; i < _contentChildCount; i++)
            {
                Destroy(mpContent_Transform.GetChild(i).gameObject);
            }
        }

        OnFriendListReq();
    }
}
