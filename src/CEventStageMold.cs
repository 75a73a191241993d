/*
 * Loads the current event stage from the server, shows its period and stage number, and can hand
 * the same data on to the ranking mold. Both request paths post event.get.stage with the stored
 * login and zone values. Each keeps the parsed answer in CGamePlayerMgr's mEventGetStageAns, which
 * CEventRankMold later reads for the stage id and detail link. The first path fills only this
 * mold. The second, started by the ranking button, also opens the ranking mold and starts its
 * score ranking. An answer that is not ok, or whose beginTime is empty, closes this mold.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CEventStageMold : CMold
{
    public CEventRankMold mpEventRankMold;
    public Text mStageText;
    public Text mTimeText;
    public Sprite[] mStageFont;
    private List<CPFStageNum> mpPFStageNumList_;

    public GameObject mpStageNumPanel;


    /// <summary>
    /// Entry point that sends the first request. Its answer fills this mold only.
    /// </summary>
    public void SetEvent()
    {
        OnEventGetStageReq();
    }
    public void OnEventGetStageReq()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> param = null;
        param = new Dictionary<string, string>();

        EventGetStageReq dataReq = new EventGetStageReq();
        dataReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        dataReq.method = "event.get.stage";
        dataReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        dataReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string jsonData = string.Empty;
        jsonData = JsonUtility.ToJson(dataReq);
        param.Add("data", jsonData);

        if (Application.version == "9.02")
        {
            param.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, param, this, OnEventGetStageAns);
    }

    public void OnEventGetStageAns(string tJsonString)
    {
        // The answer is stored before its status is checked, so a failed answer also replaces the
        // shared copy.
        CGamePlayerMgr.GetInst().mEventGetStageAns = JsonUtility.FromJson<EventGetStageAns>(tJsonString);

        if(CGamePlayerMgr.GetInst().mEventGetStageAns.status == "ok")
        {
            if (string.IsNullOrEmpty(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime))
            {
                Close();
                
            }
            else
            {
                StringBuilder SB = new StringBuilder();

                // Only the date part before the first space is used, split on '-', so indexes 1
                // and 2 are month and day. Their text is copied as given, leading zeros included.
                string[] tBegin = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime.Split(' ')[0].Split('-');
                string[] tEnd = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.endTime.Split(' ')[0].Split('-');

                SB.Append(tBegin[1]);
                SB.Append("월 ");
                SB.Append(tBegin[2]);
                SB.Append("일 - ");
                SB.Append(tEnd[1]);
                SB.Append("월 ");
                SB.Append(tEnd[2]);
                SB.Append("일");
                mTimeText.text = SB.ToString();
                SetStageNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage);
            }
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Sends the same request as OnEventGetStageReq but routes the answer to OnEventGetStageAns2.
    /// </summary>
    public void OnEventGetStageReq2()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> param = null;
        param = new Dictionary<string, string>();

        EventGetStageReq dataReq = new EventGetStageReq();
        dataReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        dataReq.method = "event.get.stage";
        dataReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        dataReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string jsonData = string.Empty;
        jsonData = JsonUtility.ToJson(dataReq);
        param.Add("data", jsonData);

        if (Application.version == "9.02")
        {
            param.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, param, this, OnEventGetStageAns2);   
    }

    public void OnEventGetStageAns2(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mEventGetStageAns = JsonUtility.FromJson<EventGetStageAns>(tJsonString);

        if (CGamePlayerMgr.GetInst().mEventGetStageAns.status == "ok")
        {
            // Unlike the first answer handler, this one copies the returned auth back into the
            // login answer.
            CGamePlayerMgr.GetInst().mLoginAns.auth = CGamePlayerMgr.GetInst().mEventGetStageAns.auth;
            if (string.IsNullOrEmpty(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime))
            {
                Close();
            }
            else
            {
                // The rank mold draws its own stage digits with its own SetStageNum, separately
                // from this mold's digits.
                mpEventRankMold.SetStageNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage);
                string[] tBegin = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime.Split(' ')[0].Split('-');
                string[] tEnd = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.endTime.Split(' ')[0].Split('-');

                StringBuilder SB = new StringBuilder();
                SB.Append(tBegin[1]);
                SB.Append("월 ");
                SB.Append(tBegin[2]);
                SB.Append("일 - ");
                SB.Append(tEnd[1]);
                SB.Append("월 ");
                SB.Append(tEnd[2]);
                SB.Append("일");
                mTimeText.text = SB.ToString();
                SetStageNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage);
                // The rank mold receives the same period text, is opened and gets the prize image
                // URL. It then requests the score ranking with the score tab shown.
                mpEventRankMold.SetTimeText(SB.ToString());
                mpEventRankMold.Open();
                mpEventRankMold.SetEventItem(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.urlPrize);
                mpEventRankMold.OnRankingMyEventStageReq("ranking.my.eventStage");
                mpEventRankMold.OnClickBtn_ScoreEvent();
            }
        }
        else
        {
            Close();
        }
    }

    public void ClickSound()
    {
        SoundController.Sound.Click();
    }

    public void OnClickbtn_EventRang()
    {
        // The current stage is selected before the request so the ranking opens on it.
        mpEventRankMold.mRankIndex = 0;
        OnEventGetStageReq2();
    }

    public void OnClick_Manual_EventNotice()
    {
        // The notice is scheduled at most once per day. The day it was shown is saved as yyyyMMdd
        // under EventNoticeToday.
        if (PlayerPrefs.GetString("EventNoticeToday") != System.DateTime.Now.ToString("yyyyMMdd"))
        {
            mpEventRankMold.Invoke_SetOnEventWarning();
            PlayerPrefs.SetString("EventNoticeToday", System.DateTime.Now.ToString("yyyyMMdd"));
        }
    }

    /// <summary>
    /// Uses the same digit layout as CEventRankMold.SetStageNum, but with SetNum and a 0.8 scale.
    /// Digits go lowest first, each placed further left, and a 1 takes a step 5 units narrower.
    /// </summary>
    public void SetStageNum(int Stage)
    {
        // Earlier digit objects are destroyed on every call so that repeated answers don't stack
        // digits.
        if (mpPFStageNumList_ == null)
        {
            mpPFStageNumList_ = new List<CPFStageNum>();
        }
        else
        {
            for (int i = 0; i < mpPFStageNumList_.Count; i++)
            {
                mpPFStageNumList_[i].Destroy();
            }
            mpPFStageNumList_.Clear();
            mpPFStageNumList_ = null;
            mpPFStageNumList_ = new List<CPFStageNum>();
        }

        List<int> tStageInt = null;
        tStageInt = new List<int>();

        // A stage of 0 yields no digits and leaves the panel empty.
        while (Stage != 0)
        {
            tStageInt.Add(Stage % 10);
            Stage /= 10;
        }

        float tPos = 0;
        for (int i = 0; i < tStageInt.Count; i++)
        {
            CPFStageNum tStageNumPanel = Instantiate<CPFStageNum>(Resources.Load<CPFStageNum>("Prefabs/PFStageNum"));
            tStageNumPanel.SetEventStageMold(this);
            tStageNumPanel.transform.SetParent(mpStageNumPanel.transform);
            tStageNumPanel.SetNum(tStageInt[i]);
            tStageNumPanel.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            if (tStageInt[i] == 1)
            {
                if (i != 0 && tStageInt[i - 1] == 1)
                {
                    tPos += -15;
                }
                else
                {
                    tPos += -20;
                }
            }
            else
            {
                if (i != 0 && tStageInt[i - 1] == 1)
                {
                    tPos += -20;
                }
                else
                {
                    tPos += -25;
                }
            }
            tStageNumPanel.transform.localPosition = new Vector3(tPos, 0, 0);
            mpPFStageNumList_.Add(tStageNumPanel);
        }
    }




}
