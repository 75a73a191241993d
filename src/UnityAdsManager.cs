/*
 * Gates rewarded-video requests behind a click flag, shows the "rewardedVideo" placement and
 * routes the result either to the mini-game's reward request or to the timer's continue. ShowAds
 * only forwards a view-check request to the mini-game. ShowAds_Check and Continue_ShowAds are the
 * calls that display the ad, each with its own result callback, and ResetClick clears the flag
 * from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;





public class UnityAdsManager : MonoBehaviour
{
    public Text rewardText;
    public CMiniGame mpMiniGame;
    /// <summary>
    /// Set by ShowAds so repeated clicks are ignored; cleared by ShowAds_Check, ResetClick and the
    /// result handlers.
    /// </summary>
    bool isClickCheck = false;

    public string gameId;
    public static  string advertisingIdentifier;



    public void ShowAds()
    {
        if (isClickCheck == false)
        {
            isClickCheck = true;
            mpMiniGame.OnEventVideoViewCkReq_UnityAds();
        }
        else
        {
            return;
        }
    }
    public void ShowAds_Check()
    {
        isClickCheck = false;
        // The outcome arrives through this callback rather than from Show, so all follow-up work
        // happens in HandleShowResult.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);

    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // The controller flag is set before the reward request is sent.
                mpMiniGame.mpMiniGame_Controller.mpIsUnityAdsView = 1;
                mpMiniGame.OnEventVideoRewardReq_UnityAds();
                isClickCheck = false;
                break;
            case ShowResult.Skipped:
                isClickCheck = false;
                break;
            case ShowResult.Failed:
                isClickCheck = false;
                CErrorMsgMold errorMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                errorMsg.SetErrorMsg("네트워크 상태가 불안정하거나\n금일 광고 시청 횟수가 초과되었습니다.");
                break;
        }
    }
    public void Continue_ShowAds()
    {
        var options = new ShowOptions { resultCallback = Continue_HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }
    void Continue_HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Timer.timer.Ads_Continue();
                break;
            case ShowResult.Skipped:
                isClickCheck = false;
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                isClickCheck = false;
                Debug.LogError("Video failed to show.");
                // Skipped only logs a warning, while Failed also spawns an error popup from the
                // shared prefab.
                CErrorMsgMold errorMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                errorMsg.SetErrorMsg("잠시 후에 다시 시도해주세요");
                break;
        }
    }
    public void ResetClick()
    {
        isClickCheck = false;
    }



}
