/*
 * Shows an event-stage ranking list for the current or previous event stage, along with the
 * player's own row, the stage number as digit sprites and the event period.
 * OnRankingMyEventStageReq destroys the existing rows and posts a request built from the login and
 * zone answers in CGamePlayerMgr. OnRankingMyEventStageAns then builds one row per entry. The
 * method string chooses score or time rows and is kept in tMethod so the prev/current buttons can
 * repeat it. mRankIndex picks the stage: 0 uses the current id from the stored event-stage answer,
 * and any other value uses that id minus one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CEventRankMold : CMold
{
    public int mRankIndex;
    public GameObject mpContent;
    private List<CPFEventRank> mPFEventRankList;

    public CPFEventRank mMyRank;

    public CPFEventRank eventRank;

    public Sprite[] mStageFont;
    private List<CPFStageNum> mpPFStageNumList_;
    public GameObject mpStageNumPanel;

    public Animator mpAnimator;
    public Text mTimeText;
    public GameObject PrevOn;
    public GameObject CurrentOn;

    public Image mEventItem;


    public GameObject mpPreEventSelectPanel;


    public GameObject mpTimeOn;
    public GameObject mpScoreOn;
    /// <summary>
    /// Last ranking method requested. The answer handler reads it to pick SetRank_Time for the time
    /// method and SetRank otherwise.
    /// </summary>
    string tMethod = "ranking.my.eventStage";

    public void OnRankingMyEventStageReq(string method)
    {
        tMethod = method;
        // The scroll content is moved back to the same start position on every request.
        mpContent.transform.localPosition = new Vector3(0, -100, 0);

        // Old rows are destroyed before the request goes out, so the list stays empty until the
        // answer arrives.
        if (mPFEventRankList == null)
        {
            mPFEventRankList = new List<CPFEventRank>();
        }
        else
        {
            for (int i = 0; i < mPFEventRankList.Count; i++)
            {
                mPFEventRankList[i].Destroy();
            }
            mPFEventRankList.Clear();
            mPFEventRankList = null;
            mPFEventRankList = new List<CPFEventRank>();
        }



        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> param = null;
        param = new Dictionary<string, string>();

        RankingMyEventStageReq dataReq = new RankingMyEventStageReq();
        dataReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        dataReq.method = method;
        dataReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        dataReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        if (mRankIndex == 0)
        {
            PrevOn.SetActive(false);
            CurrentOn.SetActive(true);
            dataReq.eventStageId = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.id;
        }
        else
        {
            PrevOn.SetActive(true);
            CurrentOn.SetActive(false);
            // The previous stage is addressed as the current stage id minus one.
            dataReq.eventStageId = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.id - 1;
        }

        string jsonData = string.Empty;
        jsonData = JsonUtility.ToJson(dataReq);
        param.Add("data", jsonData);

        // The version field is added only when Application.version equals exactly this string.
        if (Application.version == "9.02")
        {
            param.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, param, this, OnRankingMyEventStageAns);
    }

    public void ClickSound()
    {
        SoundController.Sound.Click();
    }

    public void tabSound()
    {
        SoundController.Sound.TabButtonClick();
    }

    public void StartMapSound()
    {
        SoundController.Sound.GoStageButtonInMain();
    }

    public void OnRankingMyEventStageAns(string tJsonString)
    {
        RankingMyEventStageAns tResult = JsonUtility.FromJson<RankingMyEventStageAns>(tJsonString);
        if (tResult.status == "ok")
        {
            // The answer's auth replaces the stored login auth for the requests that follow.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tResult.auth;
            // Content height is 120 per row, so 10 rows give 1200. The width is fixed at 250.
            mpContent.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 120 * tResult.result.rankingList.Length);

            for (int i = 0; i < tResult.result.rankingList.Length; i++)
            {
                CPFEventRank tEventRank = Instantiate<CPFEventRank>(Resources.Load<CPFEventRank>("Prefabs/PFEventRank"));
                tEventRank.transform.SetParent(mpContent.transform);
                tEventRank.transform.localScale = new Vector3(1, 1, 1);
                tEventRank.transform.localPosition = new Vector3(tEventRank.transform.localPosition.x, tEventRank.transform.localPosition.y, 0);

                if (tMethod.Equals("ranking.my.eventStageTime"))
                {
                    tEventRank.SetRank_Time(tResult.result.rankingList[i]);
                }
                else
                {
                    tEventRank.SetRank(tResult.result.rankingList[i]);
                }
                
                mPFEventRankList.Add(tEventRank);
            }

            if (tMethod.Equals("ranking.my.eventStageTime"))
            {
                // Only the first entry of my is used for the player's own row.
                mMyRank.SetRank_Time(tResult.result.my[0]);
            }
            else
            {
                mMyRank.SetRank(tResult.result.my[0]);
            }
        }
    }

    public void SetEventItem(string tUrl)
    {
        CGameClient.GetInst().EventItemImg(tUrl, this, mEventItem);
    }

    /// <summary>
    /// The method argument is not used. The stored tMethod is requested again with mRankIndex set
    /// to 1.
    /// </summary>
    public void OnClickbtn_PrevRank(string method)
    {
        mRankIndex = 1;
        OnRankingMyEventStageReq(tMethod);
    }

    public void OnClickbtn_CurrentRank(string method)
    {
        mRankIndex = 0;
        OnRankingMyEventStageReq(tMethod);
    }

    public void OnClickbtn_EventDetail()
    {
        string tUrl = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.linkDetail;
        Application.OpenURL(tUrl);
    }

    public void SetTimeText(string tText)
    {
        mTimeText.text = tText;
    }

    public void SetStageNum(int Stage)
    {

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

        // Digits are collected lowest first, so 121 gives 1, 2, 1. A stage of 0 adds no digits, so
        // nothing is drawn.
        while (Stage != 0)
        {
            tStageInt.Add(Stage % 10);
            Stage /= 10;
        }

        float tPos = 0;
        for (int i = 0; i < tStageInt.Count; i++)
        {
            CPFStageNum tStageNumPanel = Instantiate<CPFStageNum>(Resources.Load<CPFStageNum>("Prefabs/PFStageNum"));
            tStageNumPanel.SetEventRankMold(this);
            tStageNumPanel.transform.SetParent(mpStageNumPanel.transform);
            tStageNumPanel.SetNum2(tStageInt[i]);
            tStageNumPanel.transform.localScale = new Vector3(1, 1, 1);
            // Each digit is placed further left than the last, so the lowest-first order still
            // reads correctly on screen. A 1 takes a narrower step: for 121 the x values are -20,
            // -40, -60, and for 11 they are -20, -35.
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




    public void CloseAni()
    {
        // Close runs 0.5 seconds after the close trigger, which gives the animation time to play.
        StartCoroutine(StartClose());
    }

    IEnumerator StartClose()
    {

        mpAnimator.SetTrigger("close");

        yield return new WaitForSeconds(0.5f);

        Close();
    }

    public void OnClickBtn_BackSelect()
    {
        mpPreEventSelectPanel.SetActive(true);
    }

    /// <summary>
    /// The time and score highlights are toggled as a pair. Neither handler sends a ranking
    /// request.
    /// </summary>
    public void OnClickBtn_TimeEvent()
    {
        mpTimeOn.SetActive(true);
        mpScoreOn.SetActive(false);
    }

    public void OnClickBtn_ScoreEvent()
    {
        mpTimeOn.SetActive(false);
        mpScoreOn.SetActive(true);
    }

    public void Invoke_SetOnEventWarning()
    {
        // Shows the event stage notice through MainManager after 0.8 seconds.
        Invoke("SetOnEventWarning", 0.8f);
    }

    public void SetOnEventWarning()
    {
        MainManager.main.mpEventStageNotice.SetActive(true);
    }
}
