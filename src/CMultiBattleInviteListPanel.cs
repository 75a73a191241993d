/*
 * Shows two tabbed lists in the multi-battle invite panel. The friends tab fills its content with
 * friend items whose count is picked at random. The rank tab posts a "ranking.my" request, and the
 * reply handler stores the parsed answer and builds ranking rows from it. Each list destroys and
 * replaces its previous rows on every rebuild. Both lists size their scroll content by row count
 * and scroll back to the origin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CMultiBattleInviteListPanel : MonoBehaviour
{
    [HideInInspector]
    public CMultiBattleFieldMold mpCMultiBattleFieldMold;
    /// <summary>
    /// Friend rows created by the last SetFriendList call, kept so they can be destroyed before the
    /// next build.
    /// </summary>
    List<PFBattleInviteFriendItem> mpPFBattleInviteFriendItemList;

    [HideInInspector]
    public GameObject mpContentFriends;
    public GameObject mpContentRank;
    public GameObject friendsListPanel;
    public GameObject rankListPanel;

    public Button buttonFriend;
    public Button buttonRank;

    /// <summary>
    /// Last parsed ranking reply; StartRankingList reads its rankingList, so it must be set by
    /// OnRankingMyAns first.
    /// </summary>
    RankingMyAns mRankingMyAns;
    /// <summary>
    /// Ranking rows currently shown; Close needs it non-null, so Create or an earlier
    /// StartRankingList must run before Close.
    /// </summary>
    List<CInviteRankUSer> mpUserPanelList;

    public Text friendCountText;

    public void OnClick_FriendList()
    {
        // Turning off the active tab's button stops it being pressed again while the other tab's
        // button stays usable.
        buttonFriend.interactable = false;
        buttonRank.interactable = true;

        friendsListPanel.SetActive(true);
        rankListPanel.SetActive(false);

        SetFriendList();
    }

    public void OnClick_RankList()
    {
        buttonFriend.interactable = true;
        buttonRank.interactable = false;

        friendsListPanel.SetActive(false);
        rankListPanel.SetActive(true);

        OnRankingMyReq();
    }

    public void SetFriendList()
    {
        // Random.Range with int bounds excludes the upper bound, so this yields 5 to 19 friends.
        int friendsCount = Random.Range(5, 20);
        RectTransform rect;

        if (mpPFBattleInviteFriendItemList == null)
        {
            mpPFBattleInviteFriendItemList = new List<PFBattleInviteFriendItem>();
        }
        else
        {
            for (int i = 0; i < mpPFBattleInviteFriendItemList.Count; i++)
            {
                mpPFBattleInviteFriendItemList[i].Destroy();
            }
            mpPFBattleInviteFriendItemList.Clear();
            mpPFBattleInviteFriendItemList = null;
            mpPFBattleInviteFriendItemList = new List<PFBattleInviteFriendItem>();
        }

        rect = mpContentFriends.GetComponent<RectTransform>();
        // Content height grows 130 units per row, so 7 friends give a 588 by 910 area and the text
        // reads "7/30".
        rect.sizeDelta = new Vector2(588.0f, (130.0f * friendsCount));
        friendCountText.text = friendsCount + "/30";

        for ( int i=0; i < friendsCount; i++ )
        {
            PFBattleInviteFriendItem tmpPFRoomItem = Instantiate(Resources.Load<PFBattleInviteFriendItem>("Prefabs/PFBattleInviteFriendItem"));
            Transform tmpParent = tmpPFRoomItem.transform;
            tmpParent.SetParent(mpContentFriends.transform);
            // SetParent keeps world position by default, so local scale and depth are reset to sit
            // flat in the content at normal size.
            tmpParent.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            tmpParent.localPosition = new Vector3(tmpPFRoomItem.transform.localPosition.x, tmpPFRoomItem.transform.localPosition.y, 0.0f);
            tmpPFRoomItem.mpMultiBattleFieldMold = mpCMultiBattleFieldMold;
            tmpPFRoomItem.SetFriendState();
            mpPFBattleInviteFriendItemList.Add(tmpPFRoomItem);
        }

        // Moving the content back to the origin returns the scroll view to its start after a
        // rebuild.
        mpContentFriends.transform.localPosition = Vector3.zero;
    }

    public void Create()
    {
        mpUserPanelList = new List<CInviteRankUSer>();
    }

    public void Open()
    {
        transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        // The local position set last wins, leaving the panel 300 units below its parent's origin.
        transform.localPosition = new Vector3(0.0f, -300.0f, 0.0f);

        OnRankingMyReq();
    }

    public void Close()
    {
        for (int i = 0; i < mpUserPanelList.Count; i++)
        {
            mpUserPanelList[i].Destroy();
        }
        mpUserPanelList.Clear();
    }

    public void StartRankingList()
    {
        RectTransform rect;

        rect = mpContentRank.GetComponent<RectTransform>();
        // Rows are 131 units tall here, so 10 ranking entries make the content 1310 high.
        rect.sizeDelta = new Vector2(588.0f, (131.0f * mRankingMyAns.result.rankingList.Length));

        if (mpUserPanelList == null)
        {
            mpUserPanelList = new List<CInviteRankUSer>();
        }
        else
        {
            for (int i = 0; i < mpUserPanelList.Count; i++)
            {
                mpUserPanelList[i].Destroy();
            }
            mpUserPanelList.Clear();
            mpUserPanelList = null;
            mpUserPanelList = new List<CInviteRankUSer>();
        }

        for (int j = 0; j < mRankingMyAns.result.rankingList.Length; j++)
        {
            CInviteRankUSer tmpInviteRankUser = Instantiate(CGamePFDataMgr.GetInst().PFRankUserPanel);
            tmpInviteRankUser.transform.SetParent(mpContentRank.transform, true);
            tmpInviteRankUser.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            tmpInviteRankUser.transform.localPosition = new Vector3(tmpInviteRankUser.transform.localPosition.x, tmpInviteRankUser.transform.localPosition.y, 0.0f);
            tmpInviteRankUser.SetRankingInfo(mRankingMyAns.result.rankingList[j]);

            mpUserPanelList.Add(tmpInviteRankUser);
        }

        mpContentRank.transform.localPosition = Vector3.zero;
    }

    public void OnRankingMyReq()
    {
        // Needs the zone and login answers already stored in CGamePlayerMgr for the URL, player
        // id, zone and auth token.
        string tApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> postData = null;

        postData = new Dictionary<string, string>();
        RankingMyReq sendData = new RankingMyReq();

        sendData.method = "ranking.my";
        sendData.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        sendData.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        sendData.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string tVal = string.Empty;
        tVal = JsonUtility.ToJson(sendData);
        // The whole request is sent as JSON under the single form field "data".
        postData.Add("data", tVal);

        // The extra "version" field is posted only when the app version string equals exactly
        // "9.02".
        if (Application.version == "9.02")
        {
            postData.Add("version", Application.version);
        }

        // The reply arrives later through the DataHandler callback, so the list is built in
        // OnRankingMyAns, not here.
        CGameClient.GetInst().post(tApiUrl, postData, this, new CGameClient.DataHandler(OnRankingMyAns));
    }

    public void OnRankingMyAns(string tJsonString)
    {
        mRankingMyAns = JsonUtility.FromJson<RankingMyAns>(tJsonString);

        if (mRankingMyAns.status == "ok")
        {
            // Each OK reply carries a new auth token, which is stored so the next request sends
            // it.
            CGamePlayerMgr.GetInst().mLoginAns.auth = mRankingMyAns.auth;

            StartRankingList();
        }
        else
        {
            Debug.Log(mRankingMyAns.reason);
            // On failure no rows are rebuilt; the reason is logged and shown in a new error
            // message prefab.
            CErrorMsgMold tErrorMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tErrorMold.SetErrorMsgRank(mRankingMyAns.reason, mRankingMyAns.result);
        }
    }

    public void SetRankList()
    {
    }
}
