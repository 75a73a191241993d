/*
 * Drives the event-entry panel. SetType picks the main or special mode, and that mode sets the
 * title, the request method and which error handler runs. Create must run first so the child
 * CEventSubmit gets its back-reference and builds itself. The submit button posts a JSON request
 * built from the player state held by CGamePlayerMgr. OnCouponEventAns then closes this panel and
 * either stores the new auth token and coupon count and opens the result panel on mpEventMainUI,
 * or shows an error mold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CEventSubmitPanel : MonoBehaviour
{
    public CEventSubmit mpEventSubmit;
    public CEventMainUI mpEventMainUI;
    public Text mpEventTitleText;
    /// <summary>
    /// Mode set by SetType: 0 is the main event, and every other value is treated as special in the
    /// request and error paths.
    /// </summary>
    private int mType;

    public void Create()
    {
        mpEventSubmit = GetComponentInChildren<CEventSubmit>();
        // The back-reference is set before Create so the child can already reach this panel while
        // it initializes.
        mpEventSubmit.SetEventSubmitPanel(this);       
        mpEventSubmit.Create();
    }

    public void SetType(int tType)
    {
        mType = tType;
        // Values other than 0 and 1 leave the title text as it was.
        switch(mType)
        {
            case 0:
                mpEventTitleText.text = "메인 이벤트";
                break;
            case 1:
                mpEventTitleText.text = "스페셜 이벤트";
                break;
        }
    }

    public void SetEventMainUI(CEventMainUI tpEventMainUI)
    {
        mpEventMainUI = tpEventMainUI;
    }


    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickBtn_EventSubmit()
    {
        Debug.Log("OnClickBtn_EventSubmit");
        
        // The endpoint comes from the zone answer, while pid, email and phone come from the login
        // and event-data answers, so all three must already be loaded.
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> formData = null;
        formData = new Dictionary<string, string>();

        CouponEventReq mCouponEventReq = new CouponEventReq();
        mCouponEventReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        mCouponEventReq.email = CGamePlayerMgr.GetInst().mEventDataAns.result.email;
        mCouponEventReq.phone = CGamePlayerMgr.GetInst().mEventDataAns.result.phone;

        if(mType == 0)
        {
            mCouponEventReq.method = "event.do";
        }
        else
        {
            mCouponEventReq.method = "event.do.special";
        }

        mCouponEventReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        mCouponEventReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string jsonData = string.Empty;

        jsonData = JsonUtility.ToJson(mCouponEventReq);

        // The whole request travels as one JSON string in the "data" form field.
        formData.Add("data", jsonData);

        // The version field is added only when the app version string matches exactly.
        if(Application.version == "9.02")
        {
            formData.Add("version", Application.version);
        }

        // The post is asynchronous, and the reply arrives in OnCouponEventAns.
        CGameClient.GetInst().post(url, formData, this, OnCouponEventAns);
    }

    public void OnCouponEventAns(string tJsonString)
    {
        Close();
        // The result panel gets the mode before the status check, so it is set on both success and
        // failure.
        mpEventMainUI.mpEventResultPanel.SetType(mType);
        Debug.Log("ok");
        CouponEventAns tAns = JsonUtility.FromJson<CouponEventAns>(tJsonString);
        if (tAns.status == "ok")
        {
            // A successful answer carries a fresh auth token, which replaces the stored one for
            // later requests.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = tAns.result.info.mainCoupon;
            Debug.Log("coupon : "+ tAns.result.info.mainCoupon);
            mpEventMainUI.mpCouponCount.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString() + " 개";
            mpEventMainUI.mpEventResultPanel.SetMsgText(0);
            mpEventMainUI.mpEventResultPanel.Open();
        }
        else
        {
            Debug.Log(tAns.reason);
            CErrorMsgMold tMold = GameObject.Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            if(mType == 0)
            {
                tMold.SetErrorMsgEventDo(tAns.reason, tAns.result);
            }
            else
            {
                tMold.SetErrorMsgEventDoSpecial(tAns.reason, tAns.result);
            }
        }
    }
}
