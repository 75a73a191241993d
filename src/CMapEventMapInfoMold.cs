/*
 * Runs the event map-info popup. It requests the current event stage, stores the answer in
 * CGamePlayerMgr for other components such as CEventMapInfoSkill, shows the rank and score for the
 * selected mode, then opens CEventMapInfo. A coroutine counts down the seconds until close once
 * per second and reveals a reload button at zero. Pausing the app stops the countdown, and
 * resuming re-requests the stage so the countdown restarts from server data. Rank and score are
 * drawn as rows of digit prefabs that are rebuilt on each answer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CMapEventMapInfoMold : CMold
{

    public CEventMapInfo mpEventMapInfo;
    public CEventData mpEventData;
    public CMapEventStageMold mpMapEventStageMold;
    public Text mClosedateText;
    /// <summary>
    /// Handle of the running countdown, kept so it can be stopped before a new one starts or when
    /// the app pauses.
    /// </summary>
    Coroutine co_StartCloseTime;
    public GameObject mpEventReLoad;
    public Sprite[] mClearFont;
    public GameObject mpRankPanel;
    public GameObject mpScorePanel;
    public GameObject mpRank;
    public GameObject mpScore;
    public GameObject mpNoScore;
    public GameObject mpScoreTipBtn;

    /// <summary>
    /// Seconds left until the event closes, copied from each answer and decremented by CloseTime.
    /// </summary>
    public int mClosedate;
    bool bPaused = false; //일시정지 체크

    public Animator mpAnimator;

    List<CPFClearNum> mpRankList;
    List<CPFClearNum> mpScoreList;

    public GameObject mpSelectStagePanel;
    public GameObject mpBackBtn;
    public GameObject mpStartButton;
    public Text mpScoreTime;
    /// <summary>
    /// Any other value, such as the 99 set by CMapEventStageMold, makes the answer handler show the
    /// stage selection panel.
    /// </summary>
    public int mpStageMode; // 0 : score , 1 : time
    public GameObject mpTime_icon;
    public GameObject mpScore_icon;
    /// <summary>
    /// Method name saved by OnRankingMyEventStageReq_Score and copied into mpMethodName on the next
    /// stage request.
    /// </summary>
    string tmethod;

    public string mpMethodName = "ranking.my.eventStage"; //점수순


    /// <summary>
    /// Used with the day count in CloseTime to get the seconds left within the current day.
    /// </summary>
    readonly int daypersecond = 86400; //하루를 초로 계산

    /// <summary>
    /// Runs after each successful stage answer, so Create rebuilds the popup from the newly stored
    /// data.
    /// </summary>
    public void PopupOpen()
    {
        mpEventMapInfo.Open();
        mpEventMapInfo.Create();
    }

    public void OnEventGetStageReq()
    {

        // Replaces mpMethodName with the method last passed to OnRankingMyEventStageReq_Score;
        // until that runs, tmethod holds its default value.
        mpMethodName = tmethod;

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        // The request carries the player id, saved auth token and zone from the login and zone
        // answers, so those must already be loaded; the JSON is sent in a "data" header.
        EventGetStageReq data = new EventGetStageReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.method = "event.get.stage";
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string jsondata = string.Empty;
        jsondata = JsonUtility.ToJson(data);
        headers.Add("data", jsondata);

        // The version header is added only when the app version string equals "9.02" exactly.
        if (Application.version == "9.02")
        {
            headers.Add("version", Application.version);
        }

        // The answer arrives later through OnEventGetStageAns; nothing here waits for it.
        CGameClient.GetInst().post(url, headers, this, new CGameClient.DataHandler(this.OnEventGetStageAns));
    }

    /// <summary>
    /// Overwrites the shared stage answer in CGamePlayerMgr; a status other than "ok" leaves the
    /// popup as it is.
    /// </summary>
    public void OnEventGetStageAns(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mEventGetStageAns = JsonUtility.FromJson<EventGetStageAns>(tJsonString);

        if (CGamePlayerMgr.GetInst().mEventGetStageAns.status == "ok")
        {
            // A null or empty beginTime means there is no running event, so the stage mold, reload
            // object, info popup and this mold are all hidden.
            if (string.IsNullOrEmpty(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime))
            {
                mpMapEventStageMold.Close();
                mpEventReLoad.SetActive(false);
                mpEventMapInfo.gameObject.SetActive(false);
                this.Close();
            }
            else
            {
                // Rebuilds the event skill dictionary that CEventSelcetSceneSkill reads by id.
                CGamePlayerMgr.GetInst().CreateEventSkillDIC();

                mClosedate = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.closedate;

                // Stops any earlier countdown first, because two running copies would each
                // subtract a second from mClosedate on every tick.
                if (co_StartCloseTime != null)
                {
                    StopCoroutine(co_StartCloseTime);
                    co_StartCloseTime = null;
                }

                co_StartCloseTime = StartCoroutine(CloseTime());

                //스테이지숫자
                mpMapEventStageMold.SetStageNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage);


                //mpStageMode:이벤트버튼을 눌렀을 경우 마지막 플레이 스테이지의 모드를 받아 바로 해당모드의 이벤트맵팝업을 제공함.
                if (mpStageMode == 0) //스코어기록
                {
                    //점수 순위
                    if (CGamePlayerMgr.GetInst().mEventGetStageAns.result.myScore <= 0)
                    {
                        // A score of zero or less counts as no record, so only the no-score marker
                        // stays visible.
                        mpRankPanel.SetActive(false);
                        mpScorePanel.SetActive(false);
                        mpRank.SetActive(false);
                        mpScore.SetActive(false);
                        mpNoScore.SetActive(true);
                        mpScoreTime.gameObject.SetActive(false);
                    }
                    else
                    {
                        mpRankPanel.SetActive(true);
                        mpScorePanel.SetActive(true);
                        mpRank.SetActive(true);
                        mpScore.SetActive(true);
                        mpNoScore.SetActive(false);
                        mpScoreTime.gameObject.SetActive(false);


                        // Sets the unit label next to the number to points; the rank digits go
                        // into mpRankPanel and the score digits into mpScorePanel.
                        mpScore.GetComponent<Text>().text = "점";
                        SetRankNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.myRank);

                        Debug.Log("Score" + CGamePlayerMgr.GetInst().mEventGetStageAns.result.myScore);

                        SetScoreNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.myScore);
                    }


                    // Both recorded modes hide stage selection and show the back and start
                    // buttons.
                    mpSelectStagePanel.SetActive(false);
                    mpBackBtn.SetActive(true);
                    mpStartButton.SetActive(true);
                }
                else if (mpStageMode == 1)//시간기록
                {
                    //시간 순위
                    if (CGamePlayerMgr.GetInst().mEventGetStageAns.result.myScoreTime == "0.000000")
                    {
                        // The time record is compared as text, so only the exact string "0.000000"
                        // counts as no record.
                        mpRankPanel.SetActive(false);
                        mpScorePanel.SetActive(false);
                        mpRank.SetActive(false);
                        mpScore.SetActive(false);
                        mpNoScore.SetActive(true);
                        mpScoreTime.gameObject.SetActive(false);
                    }
                    else
                    {
                        mpRankPanel.SetActive(true);
                        // Time mode hides the score digit panel and shows the time as text in
                        // mpScoreTime instead.
                        mpScorePanel.SetActive(false);
                        mpRank.SetActive(true);
                        mpScore.SetActive(true);
                        mpNoScore.SetActive(false);
                        mpScoreTime.gameObject.SetActive(true);

                        mpScore.GetComponent<Text>().text = "초";
                        SetRankNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.myRankTime);

                        // Splits the time at the decimal point and shrinks the fraction with a
                        // rich-text size tag, so "12.345000" becomes "12.<size=35>345000</size>";
                        // the string must contain a '.' or tMyScoreTime[1] is out of range.
                        string[] tMyScoreTime = CGamePlayerMgr.GetInst().mEventGetStageAns.result.myScoreTime.Split('.');
                        mpScoreTime.text = tMyScoreTime[0] + ".<size=35>" + tMyScoreTime[1] + "</size>";
                    }

                    mpSelectStagePanel.SetActive(false);
                    mpBackBtn.SetActive(true);
                    mpStartButton.SetActive(true);
                }
                else
                {
                    // Any other mode, including 99 from the event button, shows stage selection
                    // with no rank or score.
                    mpSelectStagePanel.SetActive(true);
                    mpBackBtn.SetActive(false);
                    mpStartButton.SetActive(false);

                    mpRankPanel.SetActive(false);
                    mpScorePanel.SetActive(false);
                    mpRank.SetActive(false);
                    mpScore.SetActive(false);
                    mpNoScore.SetActive(true);
                }


                string tlink = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.link;

                // The tip button is shown unless the link equals the empty string.
                if (tlink != string.Empty)
                {
                    mpScoreTipBtn.SetActive(true);
                }
                else
                {
                    mpScoreTipBtn.SetActive(false);
                }

                // The popup opens only after the answer is applied, so its Create sees the new
                // data.
                PopupOpen();
            }
        }
    }

    /// <summary>
    /// Updates mClosedateText once per second using the largest non-zero units, then decrements
    /// mClosedate after each one-second wait. For example, 90061 seconds gives tdd 1, delHour 3661,
    /// delMin 61 and delSec 1. After the divisions below, delHour is 1 and delMin is 1, so the text
    /// reads 1일 1시간 1분.
    /// </summary>
    private IEnumerator CloseTime()
    {
        while (true)
        {
            // When time runs out, the handle is cleared and the loop ends, which lets the reload
            // button below appear.
            if (mClosedate <= 0)
            {
                StopCoroutine(co_StartCloseTime);
                co_StartCloseTime = null;
                break;
            }

            int tdd = mClosedate / 3600 / 24;
            int delHour = mClosedate - tdd * daypersecond;

            int hour = delHour / 3600;
            int delMin = delHour - (hour * 3600);

            int min = delMin / 60;
            int delSec = delMin - (min * 60);


            // Turns the leftover seconds into whole hours and minutes for the labels; hour and min
            // above hold the same values.
            delHour /= 3600;
            delMin /= 60;

            if (tdd > 0)
            {
                mClosedateText.text = string.Format("{0:0}일 {1:0}시간 {2:0}분", tdd, delHour, delMin);
            }
            else if (delHour > 0)
            {
                mClosedateText.text = string.Format("{0:0}시간 {1:0}분", delHour, delMin);
            }
            else if (delMin > 0)
            {
                mClosedateText.text = string.Format("{0:0}분 {1:0}초", delMin, delSec);
            }
            else
            {
                mClosedateText.text = string.Format("{0:0}초", delSec);
            }

            // The count advances by waiting, not by clock time, so time spent while the coroutine
            // is stopped is not subtracted; the fresh request on resume brings mClosedate back in
            // line.
            yield return new WaitForSeconds(1.0f);

            mClosedate -= 1;
        }

        if (mClosedate <= 0)
        {
            mpEventReLoad.SetActive(true);
        }

        yield return null;
    }




    /// <summary>
    /// Pausing stops the countdown. Resuming after a pause stops any countdown again and
    /// re-requests the stage, and that answer sets mClosedate from the server and starts a new
    /// countdown.
    /// </summary>
    void OnApplicationPause(bool pause)
    {

        if (pause)
        {
            //일시정지
            bPaused = true;
            if (co_StartCloseTime != null)
            {
                StopCoroutine(co_StartCloseTime);
                co_StartCloseTime = null;
            }
        }
        else
        {

            // bPaused makes the resume path run only after a pause this component has seen.
            if (bPaused == true)
            {

                bPaused = false;

                if (co_StartCloseTime != null)
                {
                    StopCoroutine(co_StartCloseTime);
                    co_StartCloseTime = null;
                }
                OnEventGetStageReq();
            }
        }
    }

    /// <summary>
    /// Requests new stage data and hides the reload button that appeared when the countdown ended.
    /// </summary>
    public void OnClickbtn_ReLoad()
    {
        OnEventGetStageReq();
        mpEventReLoad.SetActive(false);
    }



    /// <summary>
    /// Destroys the digits from the previous call and splits tRank into decimal digits, ones place
    /// first. Each new digit is placed further left, so the ones digit sits rightmost. A rank of 0
    /// draws no digits.
    /// </summary>
    public void SetRankNum(int tRank)
    {
        int i;

        if (mpRankList == null)
        {
            mpRankList = new List<CPFClearNum>();
        }
        else
        {
            for (i = 0; i < mpRankList.Count; i++)
            {
                mpRankList[i].Destroy();
            }

            mpRankList.Clear();
            mpRankList = null;
            mpRankList = new List<CPFClearNum>();
        }

        List<int> tNum = null;
        tNum = new List<int>();

        while (tRank != 0)
        {
            tNum.Add(tRank % 10);
            tRank /= 10;
        }

        float tPostionValue = 0;

        for (i = 0; i < tNum.Count; i++)
        {

            CPFClearNum temp = Instantiate(Resources.Load<CPFClearNum>("Prefabs/PFClearNum"));
            temp.SetMapEventMapInfoMold(this);
            temp.transform.SetParent(mpRankPanel.transform);

            temp.SetNum(tNum[i]);
            temp.transform.localScale = new Vector3(0.7f, 0.7f, 1);

            // Steps are narrower next to a 1: 45 between other digits, 40 when one side is a 1,
            // and 35 when both are; for 112 the digits 2, 1, 1 land at -45, -85 and -120.
            if (tNum[i] == 1)
            {
                if (i != 0 && tNum[i - 1] == 1)
                {
                    tPostionValue -= 35.0f;
                }
                else
                {
                    tPostionValue -= 40.0f;
                }
            }
            else
            {
                if (i != 0 && tNum[i - 1] == 1)
                {
                    tPostionValue -= 40.0f;
                }
                else
                {
                    tPostionValue -= 45.0f;
                }
            }

            temp.transform.localPosition = new Vector3(tPostionValue, 0, 0);
            mpRankList.Add(temp);
        }
    }

    /// <summary>
    /// Uses the same digit layout as SetRankNum, but places the digits in mpScorePanel and keeps
    /// them in mpScoreList; a score of 0 draws nothing.
    /// </summary>
    public void SetScoreNum(int tScore)
    {
        int i;

        if (mpScoreList == null)
        {
            mpScoreList = new List<CPFClearNum>();
            Debug.Log("1");
        }
        else
        {
            Debug.Log("2");
            for (i = 0; i < mpScoreList.Count; i++)
            {
                mpScoreList[i].Destroy();
            }

            mpScoreList.Clear();
            mpScoreList = null;
            mpScoreList = new List<CPFClearNum>();
        }

        List<int> tNum = null;
        tNum = new List<int>();

        while (tScore != 0)
        {
            tNum.Add(tScore % 10);
            tScore /= 10;
        }

        float tPostionValue = 0;

        for (i = 0; i < tNum.Count; i++)
        {

            CPFClearNum temp = Instantiate(Resources.Load<CPFClearNum>("Prefabs/PFClearNum"));
            temp.SetMapEventMapInfoMold(this);
            temp.transform.SetParent(mpScorePanel.transform);
            temp.SetNum(tNum[i]);
            temp.transform.localScale = new Vector3(0.7f, 0.7f, 1);

            if (tNum[i] == 1)
            {
                if (i != 0 && tNum[i - 1] == 1)
                {
                    tPostionValue -= 35.0f;
                }
                else
                {
                    tPostionValue -= 40.0f;
                }
            }
            else
            {
                if (i != 0 && tNum[i - 1] == 1)
                {
                    tPostionValue -= 40.0f;
                }
                else
                {
                    tPostionValue -= 45.0f;
                }
            }

            temp.transform.localPosition = new Vector3(tPostionValue, 0, 0);
            mpScoreList.Add(temp);
        }
    }

    /// <summary>
    /// Plays the close animation and hides the mold half a second later, so the animation can
    /// finish first.
    /// </summary>
    public void CloseAni()
    {
        StartCoroutine(StartClose());
    }


    IEnumerator StartClose()
    {
        mpAnimator.SetTrigger("close");
        yield return new WaitForSeconds(0.5f);
        this.Close();
    }

    public void ClickSound()
    {
        SoundController.Sound.Click();
    }

    public void StartSound()
    {
        SoundController.Sound.StartInMapInfo();
    }

    /// <summary>
    /// Opens the link from the latest stored stage answer.
    /// </summary>
    public void Click_ScoreTipBtn()
    {
        string tLink = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.link;
        Application.OpenURL(tLink);
    }


    /// <summary>
    /// The mode is set before the request because OnEventGetStageAns reads it to choose the
    /// display.
    /// </summary>
    public void OnclickBtn_ScoreStageBtn()
    {
        SoundController.Sound.TabButtonClick();
        mpTime_icon.SetActive(false);
        mpScore_icon.SetActive(true);
        mpStageMode = 0;
        OnEventGetStageReq();
    }

    public void OnclickBtn_TimeStageBtn()
    {
        SoundController.Sound.TabButtonClick();
        mpTime_icon.SetActive(true);
        mpScore_icon.SetActive(false);
        mpStageMode = 1;
        OnEventGetStageReq();
    }

    /// <summary>
    /// Returns to stage selection without sending a new request.
    /// </summary>
    public void OnClickBtn_BackPress()
    {
        SoundController.Sound.TabButtonClick();

        mpStartButton.SetActive(false);
        mpBackBtn.SetActive(false);
        mpSelectStagePanel.SetActive(true);
    }


    /// <summary>
    /// Sends the given ranking method and remembers it in tmethod for the next stage request; its
    /// answer only refreshes the stored auth token.
    /// </summary>
    public void OnRankingMyEventStageReq_Score(string method)
    {
        tmethod = method;

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        RankingMyEventStageReq data = new RankingMyEventStageReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.method = method;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string jsondata = string.Empty;
        jsondata = JsonUtility.ToJson(data);
        headers.Add("data", jsondata);

        if (Application.version == "9.02")
        {
            headers.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, headers, this, new CGameClient.DataHandler(this.OnRankingMyEventStageAns));
    }


    public void OnRankingMyEventStageAns(string tJsonString)
    {
        RankingMyEventStageAns temp = JsonUtility.FromJson<RankingMyEventStageAns>(tJsonString);

        // On "ok", the returned auth replaces the saved one, so later requests send it.
        if (temp.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = temp.auth;
        }
    }


}
