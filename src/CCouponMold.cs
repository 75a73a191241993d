/*
 * Handles the coupon entry dialog. The reward click posts a "couponNum.reward" request with the
 * typed code. On "ok" the answer stores the new auth, and sets the message button's badge from
 * gift_msg_cnt. It then shows the confirmation object and closes. Any other status opens an error
 * dialog with the server reason.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CCouponMold : CMold {
    public InputField mpCouponText;
    public GameObject mpCouponOk;

    public void OnClickBtn_reward()
    {
        OnCouponNumRewardReq();
    }

    public void OnCouponNumRewardReq()
    {
        string tpUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> tpParams = null;
        tpParams = new Dictionary<string, string>();

        CouponNumRewardReq tpCouponNumRewardReq = new CouponNumRewardReq();
        tpCouponNumRewardReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        // The field text is sent as typed.
        tpCouponNumRewardReq.couponNum = mpCouponText.text;
        tpCouponNumRewardReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tpCouponNumRewardReq.method = "couponNum.reward";
        tpCouponNumRewardReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string tpCouponNumRewardReqString = string.Empty;
        tpCouponNumRewardReqString = JsonUtility.ToJson(tpCouponNumRewardReq);
        tpParams.Add("data", tpCouponNumRewardReqString);
        // The version field is added only when the app version equals this exact string.
        if (Application.version == "9.02")
        {
            tpParams.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tpUrl, tpParams, this, OnCouponNumRewardAns);
    }

    public void OnCouponNumRewardAns(string tJsonString)
    {
        CouponNumRewardAns tpCouponNumRewardAns = JsonUtility.FromJson<CouponNumRewardAns>(tJsonString);

        if (tpCouponNumRewardAns.status == "ok")
        {
            // The reply's auth replaces the cached one for later requests.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tpCouponNumRewardAns.auth;
            Debug.Log(tpCouponNumRewardAns.result.info.gift_msg_cnt);
            // A count above 0 opens the message badge; 0 or less closes it.
            if(tpCouponNumRewardAns.result.info.gift_msg_cnt > 0)
            {
                MainManager.main.mpMessageBtn.NewPanelOpen();
            }
            else
            {
                MainManager.main.mpMessageBtn.NewPanelClose();
            }
            // The confirmation object is activated before this dialog closes.
            mpCouponOk.SetActive(true);
            Close();
            
        }
        else
        {
            // The dialog stays open on failure, so the code can be corrected and sent again.
            CErrorMsgMold tpErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMsgMold.SetErrorMsgCouponNumReward(tpCouponNumRewardAns.reason, tpCouponNumRewardAns.result);
        }
    }
}
