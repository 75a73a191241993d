/*
 * Requests the player's ranking from the game server, builds one CUserPanel row per entry, and
 * fills the owning CRankingMold's own-rank panel. Create must run first to allocate the row list.
 * Open places the container and sends the request, the answer handler builds the rows, and Close
 * destroys them. Each successful answer's auth token replaces the stored one for the next request.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRanking : MonoBehaviour {
    private RankingMyAns mRankingMyAns;

    private List<CUserPanel> mpUserPanelList;

    public CRankingMold mpRankingMold;

    public void Create()
    {
        mpUserPanelList = new List<CUserPanel>();
    }
    public void Open()
    {
        this.transform.position = new Vector3(0f, 0f, 0f);
        // This assignment runs last, so the container ends at local position (0, -300, 0).
        this.transform.localPosition = new Vector3(0f, -300f, 0f);
        OnRankingMyReq();
           
    }
    public void Close()
    {
        // Destroys every row made by StartRankingList and empties the list, so the next answer
        // starts from no rows.
        for (int i = 0; i < mpUserPanelList.Count; ++i)
        {
            mpUserPanelList[i].Destroy();
        }
        mpUserPanelList.Clear();
    }
    public void SetRankingMold(CRankingMold tpRankingMold)
    {
        mpRankingMold = tpRankingMold;
    }
    public void StartRankingList()
    {
        // Width 614 and 121 units of height per row, so 10 entries give a 614 by 1210 area.
        this.GetComponent<RectTransform>().sizeDelta = new Vector2(614, 121 * mRankingMyAns.result.rankingList.Length);
        for (int i = 0; i < mRankingMyAns.result.rankingList.Length; ++i)
        {
            var CUserPanel = Instantiate(CGamePFDataMgr.GetInst().PFUserPanel);
            // Z is zeroed before parenting, and SetParent with true keeps the world position.
            CUserPanel.transform.localPosition = new Vector3(CUserPanel.transform.localPosition.x, CUserPanel.transform.localPosition.y, 0);

            CUserPanel.transform.SetParent(this.transform, true);

            CUserPanel.SetRankingInfo(mRankingMyAns.result.rankingList[i]);
            mpUserPanelList.Add(CUserPanel);
        }
    }
    public void StartMyRank()
    {
        // Only the first element of my is used, so an empty array would throw here.
        mpRankingMold.mpMyRanking.SetRankingInfo(mRankingMyAns.result.my[0]);
    }

    public void OnRankingMyReq()
    {
        // Ranking requests go to the zone's apiUrl rather than to CGameClient.mApiUrl.
        string _kUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _kPostMap = null;
        _kPostMap = new Dictionary<string, string>();

        RankingMyReq _kRankingMyReq = new RankingMyReq();
        _kRankingMyReq.method = "ranking.my";

        _kRankingMyReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        _kRankingMyReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        _kRankingMyReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
       
        string _kJsonString = string.Empty;
        _kJsonString = JsonUtility.ToJson(_kRankingMyReq);
        _kPostMap.Add("data", _kJsonString);

        // The extra version field is sent only when the app version is exactly "9.02".
        if (Application.version == "9.02")
            _kPostMap.Add("version", Application.version);
        // The reply arrives later through OnRankingMyAns, which is passed as the callback.
        CGameClient.GetInst().post(_kUrl, _kPostMap, this, new CGameClient.DataHandler(OnRankingMyAns));
    }

    
    public void OnRankingMyAns(string tJsonString)
    {
        mRankingMyAns = JsonUtility.FromJson<RankingMyAns>(tJsonString);

        if (mRankingMyAns.status == "ok")
        {
            // The refreshed auth is saved before the rows are built, so later requests send it.
            CGamePlayerMgr.GetInst().mLoginAns.auth = mRankingMyAns.auth;
            StartRankingList();
            StartMyRank();
        }
        else
        {
            Debug.Log(mRankingMyAns.reason);
            CErrorMsgMold _kErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            // On failure no rows are built, and the error popup receives the reason and result.
            _kErrorMsgMold.SetErrorMsgRank(mRankingMyAns.reason, mRankingMyAns.result);
        }
    }
    
}
