/*
 * Shows the special coupon event: its remaining count and a countdown of closedateSpecial, kept in
 * seconds on the shared event data of CGamePlayerMgr. SetEventInfo fills in the count and starts
 * the countdown. When the countdown runs out, or the app resumes after a pause, the event data is
 * requested again with "event.get". A reply that still reports the event restarts the countdown;
 * one that does not closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSpecialCouPonPanel : MonoBehaviour
{
    public CEventMainUI mpEventMainUI;
    public Text RemainingNumberText;
    public Text EventTimeText;
    private Coroutine co_StartCloseSpecialTimeCount;
    /// <summary>
    /// Set on pause, so that only a resume following a pause stops the countdown and requests fresh
    /// data.
    /// </summary>
    private bool bPaused = false;

    public void Create()
    {

    }

    public void SetEventMainUI(CEventMainUI tpEventMainUI)
    {
        mpEventMainUI = tpEventMainUI;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void SetEventInfo()
    {
        RemainingNumberText.text = CGamePlayerMgr.GetInst().mEventDataAns.result.remainCntSpecial.ToString();
        // The handle is kept so the countdown can be stopped later; each call starts a new
        // coroutine.
        co_StartCloseSpecialTimeCount = StartCoroutine(CloseSpecialTimeCount());
    }

    /// <summary>
    /// Counts closedateSpecial (seconds) down once per second and writes each value back to the
    /// shared event data. A second after it reaches 0 the event data is asked again.
    /// </summary>
    private IEnumerator CloseSpecialTimeCount()
    {
        while(0 < CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial)
        {
            CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial = CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial - 1;
            // Splits the remaining seconds into hours, minutes and seconds. For example, 3725
            // gives 1, 2 and 5, shown as 01시간 02분 05초.
            int thh = CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial / 3600;
            int tmm = (CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial % 3600) / 60;
            int tss = (CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial % 3600) % 60;
            EventTimeText.text = string.Format("{0:00}시간 {1:00}분 {2:00}초", thh, tmm, tss);
            yield return new WaitForSeconds(1f);
            // Checked after the wait, so 00시간 00분 00초 stays on screen for one second before the
            // request. If the value is already 0 when the coroutine starts, the loop never runs
            // and no request is made.
            if(CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial <= 0)
            {
                StopCoroutine(co_StartCloseSpecialTimeCount);

                OnEventDataReq();
                break;
            }
        }
        yield return null;
    }

    public void OnEventDataReq()
    {
        SoundController.Sound.Click();
        string uOriginalUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //Http 통신
        Dictionary<string, string> vPostHeader = null;
        vPostHeader = new Dictionary<string, string>();

        //패킷 만들기
        EventDataReq tPacket = new EventDataReq();
        tPacket.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tPacket.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tPacket.method = "event.get";
        tPacket.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string tResult = string.Empty;
        tResult = JsonUtility.ToJson(tPacket);

        vPostHeader.Add("data", tResult);
        if (Application.version == "9.02")
        {
            vPostHeader.Add("version", Application.version);
        }

        CGameClient.GetInst().post(uOriginalUrl, vPostHeader, this, OnEventDataAns);
    }

    public void OnEventDataAns(string tJsonString)
    {
        //Json String을 오브젝트로 파싱하기

        EventDataAns tEventDataAns = JsonUtility.FromJson<EventDataAns>(tJsonString);

        if (tEventDataAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tEventDataAns.auth;
            if (tEventDataAns.result.isSpecialCouponEvent == 1)
            {
                // Only the flag and the close time are copied from this reply, so SetEventInfo
                // shows the remainCntSpecial already stored.
                CGamePlayerMgr.GetInst().mEventDataAns.result.isSpecialCouponEvent = 1;
                CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial = tEventDataAns.result.closedateSpecial;
                SetEventInfo();
            }
            else
            {
                Close();
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            bPaused = true;
        }
        else if (bPaused)
        {
            bPaused = false;
            // Stops the running countdown and requests fresh data; a reply that still reports the
            // event starts a new countdown through SetEventInfo.
            StopCoroutine(co_StartCloseSpecialTimeCount);
            OnEventDataReq();
        }
    }
}
