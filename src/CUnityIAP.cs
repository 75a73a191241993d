using System.Collections.Generic;
using UnityEngine;
using Billing;

/// <summary>
/// App-store purchase for CBuyPanel (Google Play through the store billing service). A paid
/// purchase is checked by the server with store.bill.android; the receipt is kept in PlayerPrefs
/// "andBill" until the server accepts it, so LoginManager.ReTryAndBill sends it again at the next
/// login.
/// </summary>
public class CUnityIAP : MonoBehaviour
{
    private int mLocation;

    /// <summary>
    /// tProductIndex is the zero-based index into list_store_bill; tLocation 0 means the shop was
    /// opened from the main screen.
    /// </summary>
    public void BuyConsumable(int tProductIndex, int tLocation)
    {
        mLocation = tLocation;
        int tId = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store_bill[tProductIndex].id;
        StoreBilling.Purchase(tId.ToString(), null, delegate (StoreBilling.Receipt tReceipt)
        {
            OnPurchase(tId, tReceipt);
        });
    }

    void OnPurchase(int tId, StoreBilling.Receipt tReceipt)
    {
        if (tReceipt == null)
        {
            CErrorMsgMold tMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tMold.SetErrorMsg("결제 실패");
            return;
        }
        OnStoreBillAndroidReq(tId, tReceipt.token, tReceipt.signature);
    }

    public void OnStoreBillAndroidReq(int tId, string tToken, string tSignature)
    {
        string t_ApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> mParam = null;
        mParam = new Dictionary<string, string>();
        StoreBillAndroidReq tStoreBillAndroidReq = new StoreBillAndroidReq();
        tStoreBillAndroidReq.method = "store.bill.android";
        tStoreBillAndroidReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tStoreBillAndroidReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tStoreBillAndroidReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tStoreBillAndroidReq.id = tId;
        tStoreBillAndroidReq.token = tToken;
        tStoreBillAndroidReq.signature = tSignature;
        string tString = string.Empty;
        tString = JsonUtility.ToJson(tStoreBillAndroidReq);
        PlayerPrefs.SetString("andBill", tString);
        mParam.Add("data", tString);
        if (Application.version == "9.02")
        {
            mParam.Add("version", Application.version);
        }
        CGameClient.GetInst().post(t_ApiUrl, mParam, this, OnStoreBillAndroidAns);
    }

    public void OnStoreBillAndroidAns(string tJsonString)
    {
        StoreBillAndroidAns mStoreBillAndroidAns = JsonUtility.FromJson<StoreBillAndroidAns>(tJsonString);
        if (mStoreBillAndroidAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = mStoreBillAndroidAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = mStoreBillAndroidAns.result.info.cashPoint;
            PlayerPrefs.DeleteKey("andBill");
            SetMoney(mLocation);
        }
        else
        {
            CErrorMsgMold tMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tMold.SetErrorMsgGoogleStore(mStoreBillAndroidAns.reason, mStoreBillAndroidAns.result);
        }
    }

    /// <summary>
    /// Same choice as ShopManager.OnStoreBuyAns: the main screen or the in-game shop redraws.
    /// </summary>
    public static void SetMoney(int tLocation)
    {
        if (tLocation == 0)
        {
            MainManager.main.setMoney();
        }
        else
        {
            ShopManager.shopmanager.thisGameObject.GetComponentInParent<CShopMold>().setMoney();
        }
    }
}
