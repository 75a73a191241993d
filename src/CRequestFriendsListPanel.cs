/*
 * Fetches the friend requests the player has received and lists them as rows. Create caches the
 * content transform, shows the panel and posts "friend.invite.list"; CGameClient.post later calls
 * OnFriendRequestAns with the reply. That handler rebuilds the rows from the invite list, or
 * clears them and shows an info text when the list is empty. A reply whose status is not "ok"
 * changes nothing. Each row is handed this panel, and RefreshRequestList clears the rows and asks
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CRequestFriendsListPanel : MonoBehaviour
{
    private CFriendsListMold mpCFriendsListMold;
    /// <summary>
    /// Rebuilt on every non-empty reply; row i is filled from entry i.
    /// </summary>
    public List<FriendRequestAns.InviteList> mpInviteList;

    public GameObject mpContent;
    /// <summary>
    /// Set only in Create; the answer handler and RefreshRequestList both need it.
    /// </summary>
    private Transform mpContent_Transform;
    public Text mpfriendsCnt_Text;
    public Text mpInfoText;


    public void SetFriendListPanel(CFriendsListMold tpCFriendsListMold)
    {
        mpCFriendsListMold = tpCFriendsListMold;
    }


    public void Create()
    {
        mpContent_Transform = mpContent.transform;


        gameObject.SetActive(true);

        OnFriendRequestReq();
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }


    //친구 요청 리스트 버튼 누르면 서버로 요청 보내기
    public void OnFriendRequestReq()
    {
        // 서버의 API 주소를 가져옴.
        string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //---------------------------------------
        // json 데이터 구성.
        Dictionary<string, string> tDic = null;
        tDic = new Dictionary<string, string>();

        //-----------------------
        FriendRequestReq tData = new FriendRequestReq();

        // Same request shape as the recommended list, told apart only by this method name.
        tData.method = "friend.invite.list";
        tData.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;

        tData.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tData.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        //-----------------------


        //-----------------------
        // JSON 형식으로 변환.
        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tData);

        tDic.Add("data", tJsonString);

        // The version key goes in only for this exact build version string.
        if (Application.version == "9.02")
        {
            tDic.Add("version", Application.version);

        }
        //----------------------

        // 요청 수행
        CGameClient.GetInst().post(tUrl, tDic, this,
            new CGameClient.DataHandler(OnFriendRequestAns));
    }

    //서버로부터 요청 받아오기.
    public void OnFriendRequestAns(string tJsonString)
    {
        FriendRequestAns tData = JsonUtility.FromJson<FriendRequestAns>(tJsonString);

        // Any status but "ok" is ignored silently, leaving the current rows and info text as they
        // were.
        if (tData.status.Equals("ok"))
        {
            int tInviteCnt = tData.result.inviteList.Length;


            if (tInviteCnt > 0)
            {
                // Hidden again here in case an earlier empty reply showed it.
                mpInfoText.gameObject.SetActive(false);

                mpInviteList = new List<FriendRequestAns.InviteList>();

                // Old rows are removed here before the new rows are added. Destroy is
                // deferred, so index i stays valid through the loop.
                int tListCnt_List = mpContent_Transform.childCount;
                if (tListCnt_List > 0)
                {
                    for (int i = 0; i < tListCnt_List; i++)
                    {
                        Destroy(mpContent_Transform.GetChild(i).gameObject);
                    }
                }

                mpInviteList.Clear();

                mpInviteList = new List<FriendRequestAns.InviteList>();

                for (int i = 0; i < tInviteCnt; i++)
                {
                    mpInviteList.Add(tData.result.inviteList[i]);
                }

                if (mpInviteList.Count > 0)
                {
                    for (int i = 0; i < tInviteCnt; i++)
                    {
                        CPFrequestItem tRequestItem = Instantiate(CGamePFDataMgr.GetInst().PFrequestItem);
                        tRequestItem.transform.SetParent(mpContent_Transform);

                        // Content height is 130 per invite, e.g. 3 invites give a height of 390.
                        mpContent_Transform.GetComponent<RectTransform>().sizeDelta
                            = new Vector2(0, 130 * tInviteCnt);
                        tRequestItem.SetRequestItem(mpInviteList[i]);
                        // Each row receives this panel instance after its data is set.
                        tRequestItem.SetRequestListPanel(this);

                    }
                }

            }
            else 
            {
                // An empty list removes the old rows and shows the info text.
                for (int i = 0; i < mpContent_Transform.childCount; i++)
                {
                    // The bound here is re-read on each pass, but Destroy is deferred, so
                    // childCount does not drop inside the loop and every old row is still reached.
                    Destroy(mpContent_Transform.GetChild(i).gameObject);
                }
                mpInfoText.gameObject.SetActive(true);
                mpInfoText.text = "받은 친구 요청이 없습니다.";
            }


        }
    }

    public void RefreshRequestList()
    {
        // Rows are destroyed now so the list empties before the reply arrives; the reply handler
        // repeats the cleanup over whatever children remain.
        int tListCnt_List = mpContent_Transform.childCount;
        if (tListCnt_List > 0)
        {
            for (int i = 0; i < tListCnt_List; i++)
            {
                Destroy(mpContent_Transform.GetChild(i).gameObject);
            }
        }

        OnFriendRequestReq();
    }
}
