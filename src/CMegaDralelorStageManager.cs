/*
 * Drives the mega stage scene: on start it fades in, refreshes the money display and requests the
 * winner and prize list. After a 0.4 second wait it selects an area chosen by PlayerPrefs flags
 * (replay, give-up, or area 1 by default) and opens that area's master info. Selecting an area
 * sends OnSetStageReq. Its answer is stored on the shared CGamePlayerMgr singleton and starts the
 * CloseTime coroutine, which counts the season's remaining seconds down once per second. The
 * serializable GameStartMegaReq and GameStartMegaAns classes at the end are the JSON shapes
 * CPlanetStagePanel uses to start a mega stage game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CMegaDralelorStageManager : MonoBehaviour
{
    public GameObject mpFadein;

    public GameObject fadeoutPanel;

    public CShopMold mpCShopMold;
    public CPlanetStagePanel mpPlanetStagePanel;
    /// <summary>
    /// Indexed by area minus one, so area 1 is entry 0; the winner-list answer reads entries 0 to
    /// 4, so at least five items are needed.
    /// </summary>
    public CPlanetAreaItem[] mpCPlanetAreaItem;
    public PFMegaRankItem mpMasterInfo;

    public static CMegaDralelorStageManager megaStageManager;
    /// <summary>
    /// Read by CPlanetStagePanel.SetStageInfo at index area minus one.
    /// </summary>
    public Sprite[] mpPlanetsSprite;

    /// <summary>
    /// Seconds in one day (24 × 3600); CloseTime subtracts whole days with it.
    /// </summary>
    readonly int daypersecond = 86400;
    public Text mpRemainTime;
    public Text mpEventId;
    public Button readyButton;

    /// <summary>
    /// Remaining seconds until the season closes, copied from the stage answer and reduced by one
    /// after each second of CloseTime.
    /// </summary>
    public int mClosedate;
    /// <summary>
    /// Kept so a new stage answer can stop the running countdown before starting another.
    /// </summary>
    private Coroutine co_StartCloseTime;
    public ToggleGroup toggleGroup;

    void Awake()
    {
        // Awake runs before any Start in the scene, so the static reference is set before other
        // scripts' Start methods read it.
        megaStageManager = this;
    }

    public void OnClickBtn_Home()
    {
        // Invoke runs on scaled time, so with a timeScale of 0 GoHome would never fire; resetting
        // it first lets the delayed call run.
        Time.timeScale = 1f;
        fadeoutPanel.SetActive(true);
        Invoke("GoHome", 0.4f);

        SoundController.Sound.Click();
    }

    void GoHome()
    {
        // The destination is stored on the shared player manager before the loading scene is
        // opened.
        CGamePlayerMgr.GetInst().targetScene = "Main";
        SceneManager.LoadScene("LoadingScene_map");
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, which allows the 0.4 second waits below
    /// before an area is selected.
    /// </summary>
    IEnumerator Start()
    {
        // Started without waiting, so the fade-in and the requests below run at the same time.
        StartCoroutine(co_MegaDralelorStageLoading());

        toggleGroup.SetAllTogglesOff();
        mpCShopMold.setMoney();

        // The answer arrives asynchronously and may land before or after the area selection below.
        OnMegaStageWinnerListReq();

        // Replay branch: the area comes from PlayerPrefs (default 1), and the stage panel and
        // master info are pointed at it; this branch sends no stage request of its own.
        if (PlayerPrefs.GetInt("ismegastagereplay", 0) == 1)
        {
            yield return new WaitForSeconds(0.4f);

            int area = PlayerPrefs.GetInt("ismegastagereplay_area", 1);

            mpPlanetStagePanel.thisArea = area;
            // Turning the toggle on through the array means the area must lie between 1 and the
            // number of area items.
            mpCPlanetAreaItem[area - 1].GetComponent<Toggle>().isOn = true;
            mpMasterInfo.thisArea = area;
            mpMasterInfo.Click_OpenMegaStageInfo();
            mpCPlanetAreaItem[area - 1].Click_MasterInfo();

        }//이어하기에서 넘어온거면
        else if (PlayerPrefs.GetInt("ismegastagegiveup", 0) == 1)
        {
            yield return new WaitForSeconds(0.4f);

            var area = PlayerPrefs.GetInt("megastagegiveuparea", 0);
            mpCPlanetAreaItem[area - 1].GetComponent<Toggle>().isOn = true;
            mpMasterInfo.thisArea = area;
            OnSetStageReq(area);
            mpCPlanetAreaItem[area - 1].Click_MasterInfo();

            // Clearing the flag after use makes the next visit fall through to another branch.
            PlayerPrefs.SetInt("ismegastagegiveup", 0);
        }
        else
        {
            yield return new WaitForSeconds(0.4f);

            // Default branch: area 1, which is array index 0, is selected and its stage data
            // requested.
            mpMasterInfo.thisArea = 1;
            mpCPlanetAreaItem[0].GetComponent<Toggle>().isOn = true;
            OnSetStageReq(1);
            mpCPlanetAreaItem[0].Click_MasterInfo();
        }
    }
    /// <summary>
    /// Sets music to full volume and shows the fade-in object; the 0.5 second wait has nothing
    /// after it.
    /// </summary>
    IEnumerator co_MegaDralelorStageLoading()
    {
        MusicController.Music.audiosource.volume = 1f;
        mpFadein.SetActive(true);
        yield return new WaitForSeconds(0.5f);
    }

    #region Reqs

    /// <summary>
    /// 정복한 행성 Reqs
    /// </summary>
    public void OnMegaStageWinnerListReq()
    {
        // The request object is serialized to JSON and sent as the "data" header to the zone's API
        // URL; the server's answer comes back through the callback passed to post.
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        GetMegaStageWinnerReq tReq = new GetMegaStageWinnerReq();

        tReq.method = "event.get.stage.mega.winner";
        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tReq);
        headers.Add("data", tJsonString);

        // The version header is only added when the app version string equals this exact literal.
        if (Application.version == "9.02")
            headers.Add("version", Application.version);

        CGameClient.GetInst().post(tURL, headers, this, OnMegaStageWinnerListAns);
    }
    /// <summary>
    /// Only an "ok" status is handled. A null areaList disables the ready button; otherwise each of
    /// the five areas gets its prizes and winner state.
    /// </summary>
    public void OnMegaStageWinnerListAns(string tJsonString)
    {
        GetMegaStageWinnerAns tAns = JsonUtility.FromJson<GetMegaStageWinnerAns>(tJsonString);
        if (tAns.status.Equals("ok"))
        {
            //master rank dialog box 에  데이터 세팅 
            if (tAns.result.eventStage.areaList != null)
            {
                if (tAns.result.eventStage.urlPrize != null)
                {
                    // The count is fixed at five, so urlPrize, isWinnerList and mpCPlanetAreaItem
                    // must each hold at least five entries.
                    for (int i = 0; i < 5; i++)
                    {
                        string thisPlanetReward1 = tAns.result.eventStage.urlPrize[i].urlPrize1;
                        string thisPlanetReward1_txt = tAns.result.eventStage.urlPrize[i].urlPrizeTxt1;

                        string thisPlanetReward2 = tAns.result.eventStage.urlPrize[i].urlPrize2;
                        string thisPlanetReward2_txt = tAns.result.eventStage.urlPrize[i].urlPrizeTxt2;

                        CPlanetAreaItem thisArea = mpCPlanetAreaItem[i];

                        // The same four values feed both the visible prize panel and the stored
                        // reward data that Click_MasterInfo passes on later.
                        thisArea.SetPlanetPrize(thisPlanetReward1, thisPlanetReward1_txt, thisPlanetReward2, thisPlanetReward2_txt);
                        thisArea.SetWinnerRewardInfo(thisPlanetReward1, thisPlanetReward1_txt, thisPlanetReward2, thisPlanetReward2_txt);

                        // A non-null rank marks an area that has a winner.
                        if (tAns.result.isWinnerList[i].winner.rank != null)
                        {
                            //set winner nickname and images

                            int winnerCharId = tAns.result.isWinnerList[i].winner.selectedCharacterId;
                            int isDralelor = tAns.result.isWinnerList[i].winner.isDralelor;
                            string winnerName = tAns.result.isWinnerList[i].winner.nickName;
                            string thisrank = tAns.result.isWinnerList[i].winner.score;
                            // When the winner's nickname equals the logged-in player's nickname,
                            // the area's winner check mark is shown.
                            if (winnerName == CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName)//내 이름이 승리자 리스트에 있으면,
                            {
                                thisArea.hasWinner = true;
                                thisArea.mpWinnerCheck.SetActive(true);
                            }
                            thisArea.hasWinner = true;
                            thisArea.SetWinnerInfo(winnerCharId, isDralelor, winnerName, thisrank);
                        }
                        else
                        {
                            // Clears the winner flag, so Click_MasterInfo shows the no-winner view
                            // with the stored rewards.
                            thisArea.SetWinnerInfo(false);
                            thisArea.mpWinnerCheck.SetActive(false);
                        }
                    }
                }
                else
                {
                    Debug.Log("urlPrize list = " + tAns.result.eventStage.urlPrize);
                }
            }
            else
            {
                readyButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// 스테이지 배너들(3일 남았다던가) Req
    /// </summary>
    public void OnSetStageReq(int thisArea)
    {
        // Same request shape as CPlanetStagePanel.OnSetStageReq; the answer is handled by this
        // class's OnSetStageAns.
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        GetStageMegaReq tReq = new GetStageMegaReq();

        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.method = "event.get.stage.mega";
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.area = thisArea;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tReq);
        headers.Add("data", tJsonString);

        if (Application.version == "9.02")
            headers.Add("version", Application.version);

        CGameClient.GetInst().post(tURL, headers, this, OnSetStageAns);

    }
    /// <summary>
    /// Overwrites the stage answer held by the player manager, so code reading mGetStageMegaAns
    /// sees the latest area. A non-zero closedate sets the season label and restarts the countdown;
    /// zero shows the out-of-event label and an error popup.
    /// </summary>
    private void OnSetStageAns(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mGetStageMegaAns = JsonUtility.FromJson<GetStageMegaAns>(tJsonString);
        if (CGamePlayerMgr.GetInst().mGetStageMegaAns.status.Equals("ok"))
        {
            if (CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.closedate != 0)
            {
                mClosedate = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.closedate;
                mpEventId.text = "시즌 " + CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.id + " - 남은시간";

                // Stopping the old countdown first keeps two coroutines from both lowering
                // mClosedate, which would make it fall two seconds per second.
                if (co_StartCloseTime != null)
                {
                    StopCoroutine(co_StartCloseTime);
                    co_StartCloseTime = null;
                }
                co_StartCloseTime = StartCoroutine(CloseTime());
            }
            else
            {
                mpEventId.text = "이벤트 시간 아님";

                CErrorMsgMold mpError = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                mpError.SetErrorMsg("이벤트 시간이 아닙니다.");
            }
        }
        else
        {
            Debug.Log(CGamePlayerMgr.GetInst().mGetStageMegaAns.reason);
        }
    }
    /// <summary>
    /// Splits mClosedate into days, hours, minutes and seconds and shows only the largest units.
    /// Example: 90061 gives tdd 1, delHour 3661 (hour 1), delMin 61 (min 1), delSec 1, then "1일 1시간
    /// 1분". Example: 125 gives tdd 0, hours 0, minutes 2, seconds 5, so "2분 5초".
    /// </summary>
    IEnumerator CloseTime()
    {
        while (true)
        {
            // At zero or below, the handle is cleared and the loop ends without updating the text.
            if (mClosedate <= 0)
            {
                StopCoroutine(co_StartCloseTime);
                co_StartCloseTime = null;
                break;
            }
            // Dividing by 3600 and then by 24 equals dividing by daypersecond.
            var tdd = mClosedate / 3600 / 24;
            int delHour = mClosedate - (tdd * daypersecond);
            var hour = delHour / 3600;

            var delMin = delHour - hour * 3600;
            var min = delMin / 60;

            var delSec = delMin - min * 60;

            // After these divisions delHour and delMin hold the hour and minute counts, the same
            // values as hour and min.
            delHour /= 3600;
            delMin /= 60;
            if (tdd > 0)
            {
                mpRemainTime.text = string.Format("{0:0}일 {1:0}시간 {2:0}분",
                           tdd, delHour, delMin);
            }
            else if (delHour > 0)
            {
                mpRemainTime.text = string.Format("{0:0}시간 {1:0}분",
                           delHour, delMin);
            }
            else if (delMin > 0)
            {
                mpRemainTime.text = string.Format("{0:0}분 {1:0}초",
                           delMin, delSec);
            }
            else
            {
                mpRemainTime.text = string.Format("{0:0}초",
                           delSec);
            }

            // WaitForSeconds uses scaled time, so the countdown follows Time.timeScale.
            yield return new WaitForSeconds(1f);
            mClosedate -= 1;

        }

        yield return null;
    }

    #endregion
}

#region Classes
/// <summary>
/// JsonUtility serializes only the public fields; the method name is preset, so callers fill in
/// pid, area, zone and auth.
/// </summary>
[System.Serializable]
public class GameStartMegaReq
{
    public string method = "game.start.event.mega";
    public int pid;

    public int area;
    public string zone;
    public string auth;
}

/// <summary>
/// Either status holds "ok" with result.info filled, or reason explains the failure; on success
/// CPlanetStagePanel copies the heart values into the login info.
/// </summary>
[System.Serializable]
public class GameStartMegaAns
{
    public string status;
    public string reason;

    public string auth;

    public Result result;

    [System.Serializable]
    public class Result
    {
        public string msg;
        public string title;
        public Info info;

        [System.Serializable]
        public class Info
        {
            public int hpRefillTimeLeft;
            public int hp;
            public int hpMax;
            public int isNoChaEffect;
        }
    }
}
#endregion
