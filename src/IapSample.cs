/*
 * Runs one purchase as a chain of callbacks: OnStoreBillTokenReq posts for a token,
 * OnStoreBillTokenAns hands it to StoreBilling.Purchase, OnPurchase posts the receipt token for
 * checking, and OnStoreBillOnestoreAns applies the result. mId and mLocation carry the request
 * across these callbacks, so a new OnStoreBillTokenReq before the chain ends replaces them. Each
 * ok answer's auth replaces mLoginAns.auth before the next request reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using Billing;

/// <summary>
/// ONE store purchase for CBuyPanel: the server issues a purchase token (store.bill.token), the
/// store billing service takes the payment, and store.bill.onestore lets the server check it. The
/// check request is kept in PlayerPrefs "oneBill" until the server accepts it, so
/// LoginManager.ReTryOneBill sends it again at the next login.
/// </summary>
public class IapSample : MonoBehaviour
{
    /// <summary>
    /// Set per purchase; it becomes the product id string for Purchase and the id in the check
    /// request.
    /// </summary>
    private int mId;
    /// <summary>
    /// Kept only to pass to CUnityIAP.SetMoney once the server accepts the purchase.
    /// </summary>
    private int mLocation;

    /// <summary>
    /// tId is the 1-based store_bill id, passed unchanged.
    /// </summary>
    public void OnStoreBillTokenReq(int tId, int tLocation)
    {
        mId = tId;
        mLocation = tLocation;

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        StoreBillTokenReq req = new StoreBillTokenReq();
        req.method = "store.bill.token";
        req.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        req.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        req.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        req.id = tId;

        string param = string.Empty;
        param = JsonUtility.ToJson(req);
        // The request JSON travels as the "data" header, not as a body; OnPurchase does the same.
        headers.Add("data", param);
        if (Application.version == "9.02")
        {
            headers.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, headers, this, OnStoreBillTokenAns);
    }

    public void OnStoreBillTokenAns(string tJsonString)
    {
        StoreBillTokenAns tAns = JsonUtility.FromJson<StoreBillTokenAns>(tJsonString);
        if (tAns.status == "ok")
        {
            // The new auth must be stored before Purchase, since OnPurchase reads mLoginAns.auth
            // for the check request.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tAns.auth;
            // The product id is mId in decimal text, e.g. tId 3 gives "3".
            StoreBilling.Purchase(mId.ToString(), tAns.result.token, OnPurchase);
        }
        else
        {
            CErrorMsgMold tMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            // If commonErrorMsg returns false, a fixed payment-failed text is shown instead.
            if (!tMold.commonErrorMsg(tAns.reason, tAns.result.title, tAns.result.msg))
            {
                tMold.SetErrorMsg("결제 실패");
            }
        }
    }

    void OnPurchase(StoreBilling.Receipt tReceipt)
    {
        // A null receipt ends the chain here: nothing is stored under oneBill and no check is
        // posted.
        if (tReceipt == null)
        {
            CErrorMsgMold tMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tMold.SetErrorMsg("결제 실패");
            return;
        }

        string t_ApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> mParam = null;
        mParam = new Dictionary<string, string>();
        StoreBillOnestoreReq tStoreBillOnestoreReq = new StoreBillOnestoreReq();
        tStoreBillOnestoreReq.method = "store.bill.onestore";
        tStoreBillOnestoreReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tStoreBillOnestoreReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tStoreBillOnestoreReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tStoreBillOnestoreReq.id = mId;
        tStoreBillOnestoreReq.token = tReceipt.token;
        tStoreBillOnestoreReq.isDebugMode = 0;
        string tString = string.Empty;
        tString = JsonUtility.ToJson(tStoreBillOnestoreReq);
        // Stored before posting, so the check request survives even if its answer never arrives.
        PlayerPrefs.SetString("oneBill", tString);
        mParam.Add("data", tString);
        if (Application.version == "9.02")
        {
            mParam.Add("version", Application.version);
        }
        CGameClient.GetInst().post(t_ApiUrl, mParam, this, OnStoreBillOnestoreAns);
    }

    public void OnStoreBillOnestoreAns(string tJsonString)
    {
        StoreBillOnestoreAns mStoreBillOnestoreAns = JsonUtility.FromJson<StoreBillOnestoreAns>(tJsonString);
        if (mStoreBillOnestoreAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = mStoreBillOnestoreAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = mStoreBillOnestoreAns.result.info.cashPoint;
            // The key is removed only on ok; on an error answer it stays for the retry.
            PlayerPrefs.DeleteKey("oneBill");
            CUnityIAP.SetMoney(mLocation);
        }
        else
        {
            CErrorMsgMold tMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tMold.SetErrorMsgOneStore(mStoreBillOnestoreAns.reason, mStoreBillOnestoreAns.result);
        }
    }
}
