/*
 * Fetches the server's recommended-friend list and rebuilds a scrollable column of rows from it.
 * Create caches the content transform, shows the panel and sends the request, so it must run
 * before RecommendedListAns or OnClick_Refresh, since both use that cached transform. The request
 * goes through CGameClient.post, which later calls RecommendedListAns with the reply text. That
 * handler clears the old rows, spawns one row per entry and sizes the content to fit, or shows an
 * info message when the list comes back empty. A reply whose status is not "ok" only logs its
 * reason.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CRecommendedFriendsList : MonoBehaviour
{
    private CFriendsListMold mpCFriendsListMold;
    
    /// <summary>
    /// Holds the entries of the last non-empty reply; row i is filled from entry i.
    /// </summary>
    private List<RecommendedListAns.RecommendList> mpRecommendList;

    public GameObject mpContent;
    private Transform mpContent_Transform;
    public Text mpInfoText;


    public void SetFriendListPanel(CFriendsListMold tpCFriendsListMold)
    {
        mpCFriendsListMold = tpCFriendsListMold;
    }

    public void Create()
    {
        // Cached here because RecommendedListAns reads it; calling the handler before Create would
        // find it null.
        mpContent_Transform = mpContent.transform;


        gameObject.SetActive(true);

        OnRecommendedListReq();
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }



    public void OnRecommendedListReq()
    {
        // 서버의 API 주소를 가져옴.
        string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //---------------------------------------
        // 추천 친구 리스트 요청에 사용할 json 데이터 구성.
        Dictionary<string, string> tDic = null;
        tDic = new Dictionary<string, string>();

        //-----------------------
        RecommendedListReq tData = new RecommendedListReq();

        // The method string selects the call; the other friend panels post to the same API URL
        // with other method names.
        tData.method = "friend.recommend.list";
        tData.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;

        tData.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tData.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        //-----------------------


        //-----------------------
        // JSON 형식으로 변환.
        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tData);

        // The whole request travels as one JSON string under the "data" form key.
        tDic.Add("data", tJsonString);

        // The version key is added only when the build version equals this exact string; any other
        // build sends "data" alone.
        if (Application.version == "9.02")
        {
            tDic.Add("version", Application.version);

        }
        //----------------------

        // 추천 리스트 요청 수행
        CGameClient.GetInst().post(tUrl, tDic, this,
            new CGameClient.DataHandler(RecommendedListAns));
    }

    public void RecommendedListAns(string tJsonString)
    {
        RecommendedListAns tData = JsonUtility.FromJson<RecommendedListAns>(tJsonString);

        if(tData.status.Equals("ok"))
        {
            // Old rows are cleared on every "ok" reply, even an empty one, before new rows are
            // made; Destroy takes effect at the end of the frame, so counting once and indexing by
            // i still reaches every child.
            int tListCnt_List = mpContent_Transform.childCount;
            if(tListCnt_List > 0)
            {
                for (int i = 0; i < tListCnt_List; i++)
                {
                    Destroy(mpContent_Transform.GetChild(i).gameObject);
                }
            }


            int tListCnt = tData.result.recommendList.Length;
            
            // With no entries the content is left with no children and the info text takes their
            // place.
            if(tListCnt > 0)
            {
                mpInfoText.gameObject.SetActive(false);

                mpRecommendList = new List<RecommendedListAns.RecommendList>();
                mpRecommendList.Clear();

                mpRecommendList = new List<RecommendedListAns.RecommendList>();

                for (int i = 0; i < tListCnt; i++)
                {
                    mpRecommendList.Add(tData.result.recommendList[i]);

                }

                if (mpRecommendList.Count > 0)
                {
                    for (int i = 0; i < tListCnt; i++)
                    {
                        CPFfindFriendItem tFindfriendItem = Instantiate(CGamePFDataMgr.GetInst().PFfindFriendItem);
                        tFindfriendItem.transform.SetParent(mpContent_Transform);

                        // Height is 130 per entry whatever the loop position, e.g. 4 entries give
                        // a size delta of 0 by 520; a width delta of 0 keeps the width the anchors
                        // give.
                        mpContent_Transform.GetComponent<RectTransform>().sizeDelta
                           = new Vector2(0, 130 * tListCnt);

                        // Row i shows entry i of the copied list.
                        tFindfriendItem.SetRecommendItem(mpRecommendList[i]);

                    }
                }

                //---------------
                mpContent_Transform.localPosition = new Vector3(0, 0, 0);

            }
            else
            {
                // The empty case shows a fixed message in place of rows.
                mpInfoText.gameObject.SetActive(true);
                mpInfoText.text = "추천 가능한 친구가 없습니다.";
            }
            //----------------------  
        }
        else
        {
            //에러 출력
            Debug.Log(tData.reason);
        }
        
    }


    //새로고침하면 리스트 갱신
    public void OnClick_Refresh()
    {
        // Refresh reuses the full request path; the reply handler does the row cleanup.
        OnRecommendedListReq();
    }


}
