/*
 * Shows the player's own win history. Create clears any rows from an earlier showing, then posts a
 * winner.my request. OnWinnerMyAns runs as the post callback: on success it stores the refreshed
 * auth token, sizes the scroll content and creates one row per entry, and on failure it opens an
 * error popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CWinListMyPanel : CMold {

    public CWinListMold mpWinListMold;
    public GameObject mpWinListMyContent;
    public List<CPFWinListMy> mpPFWinListMy;
    public GameObject mpNoitem;

    public void SetWinListMold(CWinListMold tpWinListMold)
    {
        mpWinListMold = tpWinListMold;
    }

    public void Create()
    {
        // An existing list means rows were built before, so Destroy removes them and leaves a
        // fresh empty list.
        if(mpPFWinListMy != null)
        {
            Destroy();
        }
        else
        {
            mpPFWinListMy = new List<CPFWinListMy>();
        }

        OnWinnerMyReq();
    }

    public void OnWinnerMyReq()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> data = null;
        data = new Dictionary<string, string>();

        WinnerMyReq mpWinnerMyReq = new WinnerMyReq();
        mpWinnerMyReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;

        mpWinnerMyReq.method = "winner.my";
        mpWinnerMyReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        mpWinnerMyReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string json = string.Empty;
        json = JsonUtility.ToJson(mpWinnerMyReq);

        data.Add("data", json);
        // The version field is added only when the app version equals that exact string.
        if(Application.version == "9.02")
        {
            data.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, data, this, OnWinnerMyAns);
    }

    public void OnWinnerMyAns(string tJsonString)
    {
        WinnerMyAns mpWinnerMyAns = JsonUtility.FromJson<WinnerMyAns>(tJsonString);

        if (mpWinnerMyAns.status == "ok")
        {
            // The answer carries a new auth token, which later requests read from mLoginAns.
            CGamePlayerMgr.GetInst().mLoginAns.auth = mpWinnerMyAns.auth;

            // Each row takes 130 units of height: for example, 4 entries give a content area 520
            // high.
            mpWinListMyContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 130 * mpWinnerMyAns.result.winnerMyList.Length);

            if (mpWinnerMyAns.result.winnerMyList.Length > 0)
            {
                mpNoitem.SetActive(false);
            }
            else
            {
                mpNoitem.SetActive(true);
            }

            for (int i = 0; i < mpWinnerMyAns.result.winnerMyList.Length; i++)
            {
                CPFWinListMy mpPFWinListMy_ = Instantiate(CGamePFDataMgr.GetInst().PFWinListMy);
                // Parenting keeps world position and scale, so the local scale is reset to 1
                // afterwards to undo any change caused by the parent's scale.
                mpPFWinListMy_.transform.SetParent(mpWinListMyContent.transform, true);
                mpPFWinListMy_.mpTimeText.text = mpWinnerMyAns.result.winnerMyList[i].regTime;
                mpPFWinListMy_.mpEventText.text = mpWinnerMyAns.result.winnerMyList[i].msg;

                mpPFWinListMy_.SetStatus(mpWinnerMyAns.result.winnerMyList[i].SMS_STATUS);

                // CGameClient fetches the roulette image from its URL into the row's image.
                CGameClient.GetInst().Img(mpWinnerMyAns.result.winnerMyList[i].imgUrlRoulette, this, mpPFWinListMy_.mpImg);

                mpPFWinListMy_.transform.localScale = new Vector3(1, 1, 1);

                mpPFWinListMy.Add(mpPFWinListMy_);
            }
        }
        else
        {
            // On failure a new error popup is created and given the reason and result.
            CErrorMsgMold mpErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            mpErrorMsgMold.SetErrorMsgWinnerMy(mpWinnerMyAns.reason, mpWinnerMyAns.result);
        }
    }


    public void Destroy()
    {
        // Destroys every row object, then replaces the list with an empty one.
        for(int i=0; i < mpPFWinListMy.Count;i++)
        {
            mpPFWinListMy[i].Destroy();
        }
        mpPFWinListMy = null;
        mpPFWinListMy = new List<CPFWinListMy>();
    }

}
