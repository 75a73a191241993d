using System.Collections.Generic;
using UnityEngine;
using SA.Analytics.Google;

namespace SimpleJSON.MiniGames
{
    /// <summary>
    /// Runs one roulette round: asks the server to spin (roulette.do), finds the segment it chose
    /// through CMiniGame.mpDICReward and lets the wheel turn onto it.
    /// </summary>
    public class MiniGame_Controller : MonoBehaviour
    {
        public CMiniGame mpMiniGame;
        public PrizeWheel mpPrizeWheel;
        /// <summary>
        /// The turning wheel image; its Animator plays the idle turn between rounds.
        /// </summary>
        public Animator Wheelimage;

        /// <summary>
        /// 1 after a Unity Ads video was watched for this round; sent with the next spin and reset
        /// by it (and by CMiniGame.OnClickBtn_Cancel).
        /// </summary>
        public int mpIsUnityAdsView = 0;
        /// <summary>
        /// 1 once the player chose to spin despite the CWarningPanel notice.
        /// </summary>
        public int mpIsIgnore = 0;

        /// <summary>
        /// Start button. Without contact details ("isphone" 0, saved from the event mission answer)
        /// a won prize cannot be delivered, so the warning panel asks first until the player
        /// chooses to ignore it.
        /// </summary>
        public void OnClickBtn_Start()
        {
            if (mpMiniGame.mIsGameIng)
            {
                return;
            }
            if (mpIsIgnore == 0 && PlayerPrefs.GetInt("isphone", 0) == 0)
            {
                mpMiniGame.mpWarningPanel.Open();
                return;
            }
            OnRouletteDoReq();
        }

        /// <summary>
        /// Called after the prize list was rebuilt for a round reached through an ad: the wheel is
        /// made ready for a new spin.
        /// </summary>
        public void ValidateRound()
        {
            mpPrizeWheel.rewardPanel.SetActive(false);
            mpPrizeWheel.rewardPanel2.SetActive(false);
            Wheelimage.transform.localEulerAngles = Vector3.zero;
        }

        public void OnRouletteDoReq()
        {
            mpMiniGame.mIsGameIng = true;

            string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
            Dictionary<string, string> sendInfo = null;
            sendInfo = new Dictionary<string, string>();

            RouletteDoReq data = new RouletteDoReq();
            data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
            data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
            data.method = "roulette.do";
            data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
            data.isIgnore = mpIsIgnore;
            data.isUnityAdsView = mpIsUnityAdsView;
            string json = string.Empty;
            json = JsonUtility.ToJson(data);
            sendInfo.Add("data", json);
            if (Application.version == "9.02")
            {
                sendInfo.Add("version", Application.version);
            }
            CGameClient.GetInst().post(url, sendInfo, this, OnRouletteDoAns);
        }

        /// <summary>
        /// roulette[0] is the prize won. The coupon spent and the counters come back in the answer.
        /// </summary>
        public void OnRouletteDoAns(string tJsonString)
        {
            RouletteDoAns answer = JsonUtility.FromJson<RouletteDoAns>(tJsonString);
            if (answer.status == "ok")
            {
                CGamePlayerMgr.GetInst().mLoginAns.auth = answer.auth;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = answer.result.info.mainCoupon;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt = answer.result.info.gift_msg_cnt;
                MainManager.main.mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
                mpMiniGame.mpCouponText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
                // 1 : 스페셜 룰렛
                if (mpMiniGame.GetType() == 1)
                {
                    mpMiniGame.mpRemainingNumber.text = answer.result.remainCntSpecial.ToString();
                }
                else
                {
                    mpMiniGame.mpRemainingNumber.text = answer.result.remainCnt.ToString();
                }
                mpIsUnityAdsView = 0;

                CGameClient.GetInst().CreateTextFile(answer.result.rouletteNum.ToString());
                CGameClient.GetInst().CreateTextFile_Result(answer.result.roulette[0].type + " = " + answer.result.roulette[0].id, "x" + answer.result.roulette[0].cnt);
                Manager.Client.SendEventHit("Roulette", "Action", "Spin", 1, false);

                PrizeWheel_Reward tReward = mpMiniGame.mpDICReward[answer.result.roulette[0].id];
                StartCoroutine(mpPrizeWheel.Spin(tReward));
            }
            else
            {
                mpMiniGame.mIsGameIng = false;
                CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                ErrorMsgMold.SetErrorMsgRoulette(answer.reason, answer.result);
            }
        }
    }
}
