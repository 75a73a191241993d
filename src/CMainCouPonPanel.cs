/*
 * Shows the remaining count and counts down to the event close, using the event data held by
 * CGamePlayerMgr. SetEventInfo writes the count and starts CloseMainTimeCount. When the countdown
 * ends, or the app returns from a pause, OnEventDataReq posts an "event.get" request. On "ok",
 * OnEventDataAns stores the new auth and closedate and calls SetEventInfo, which starts a fresh
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

///-========================
/// 쿠폰 메인 Panel
///-=========================
public class CMainCouPonPanel : MonoBehaviour {
    public CEventMainUI         mpEventMainUI;
    public Text                 RemainingNumberText;
    public Text                 EventTimeText;
    /// <summary>
    /// Handle to the running countdown, kept so it can be stopped before a refresh starts a new
    /// one.
    /// </summary>
    private Coroutine           co_StartCloseMainTimeCount;
    bool bPaused;


    public void Create () {
    }
    public void SetEventMainUI(CEventMainUI tpEventMainUI){
        mpEventMainUI = tpEventMainUI;
    }
    public void SetEventInfo(){
        RemainingNumberText.text = CGamePlayerMgr.GetInst().mEventDataAns.result.remainCnt.ToString();
        co_StartCloseMainTimeCount = StartCoroutine (CloseMainTimeCount ());
    }
    /// <summary>
    /// Decrements the shared closedate once per second and writes it back, so CGamePlayerMgr always
    /// holds the remaining seconds. For example, 3725 becomes 3724, shown as "01시간 02분 04초". Hours
    /// are not wrapped, so 90000 shows 25 hours. A second after closedate reaches 0 the event data is
    /// asked again.
    /// </summary>
    IEnumerator CloseMainTimeCount(){
        int hh=0,mm=0,ss=0;
        // If closedate is already 0 or less, the loop is skipped and no refresh request is made.
        while (0 < CGamePlayerMgr.GetInst ().mEventDataAns.result.closedate) {
            CGamePlayerMgr.GetInst().mEventDataAns.result.closedate = CGamePlayerMgr.GetInst().mEventDataAns.result.closedate - 1;
            hh = CGamePlayerMgr.GetInst ().mEventDataAns.result.closedate/3600;
            mm = (CGamePlayerMgr.GetInst().mEventDataAns.result.closedate%3600)/60;
            ss = (CGamePlayerMgr.GetInst().mEventDataAns.result.closedate%3600)%60;
            EventTimeText.text = string.Format ("{0:00}시간 {1:00}분 {2:00}초",hh,mm,ss);
            yield return new WaitForSeconds (1);
            if (CGamePlayerMgr.GetInst ().mEventDataAns.result.closedate <= 0) {
                StopCoroutine (co_StartCloseMainTimeCount);
                OnEventDataReq ();
                break;
            }
        }
        yield return null;
    }


    public void OnEventDataReq() {
        SoundController.Sound.Click();
        string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> tPostDic = null;
        tPostDic               = new Dictionary<string, string>();

        EventDataReq tEventDataReq = new EventDataReq();
        tEventDataReq.pid       = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tEventDataReq.auth      = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tEventDataReq.method    = "event.get";
        tEventDataReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tEventDataReq);

        tPostDic.Add("data", tJsonString);
		// The version entry is added only when the app version is exactly "9.02".
		if (Application.version == "9.02") {
			tPostDic.Add ("version", Application.version);
		}
        CGameClient.GetInst().post(tUrl, tPostDic, this, OnEventDataAns);
    }
    public void OnEventDataAns(string tJsonString){
        EventDataAns tEventDataAns;
        tEventDataAns = JsonUtility.FromJson<EventDataAns>(tJsonString);
        if (tEventDataAns.status == "ok") {
            // The auth from each answer replaces the stored one, so the next request sends the
            // latest.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tEventDataAns.auth;
            CGamePlayerMgr.GetInst().mEventDataAns.result.closedate = tEventDataAns.result.closedate;
            // On any other status nothing is updated and no new countdown is started.
            SetEventInfo();
        }
    }

    void OnApplicationPause (bool pause) {
        if (pause) {
            bPaused = true;
        } else {
            // The flag makes the refresh run only on a resume that follows a pause. The closedate
            // from the server then replaces the local count.
            if (bPaused) {
                bPaused = false;
                StopCoroutine (co_StartCloseMainTimeCount);
                OnEventDataReq ();
            }
        }
    }
}
