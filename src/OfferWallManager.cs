/*
 * Connects the game to the Adpopcorn offerwall on Android. Start passes the logged-in player's id
 * to the plugin, enables its listeners and subscribes handlers to its static events, and OnDestroy
 * unsubscribes them. When the offerwall closes, pending client rewards are requested. Each reward
 * received is reported back with didGiveRewardItem, and the player is told to check the mailbox.
 * The result of that report is compared with the last reward key received and logged, and earnable
 * totals are only logged.
 */
using UnityEngine;

public class OfferWallManager : MonoBehaviour
{
    private string userId;

    /// <summary>
    /// getRewardKey keeps the key from the latest mOnGetRewardInfo call, and checkRewardKey the key
    /// from the latest give-result callback, so the two can be compared.
    /// </summary>
    private string getRewardKey = string.Empty;
    private string checkRewardKey = string.Empty;
    // Use this for initialization
    void Start()
    {
        // Reads the id from the stored login answer, so this object must be created only after
        // login has filled it in.
        userId = CGamePlayerMgr.GetInst().mLoginAns.result.info.id.ToString();

        // Adpopcorn android에서 userId를 넘겨야해서 추가됨.
        IgawAdPopcornUnityPluginAOS.getInstance().setUserId(userId);

        //=== Event Listener
        IgawAdPopcornUnityPluginAOS.getInstance().setAdpopcornOfferwallEventListener();
        // The plugin events are static and outlive this object, so every handler added here must
        // be removed again in OnDestroy.
        IgawAdPopcornUnityPluginAOS.OnClosedOfferWallPage += mOnClosedOfferwallPage;

        IgawAdPopcornUnityPluginAOS.getInstance().setClientRewardEventListener();
        IgawAdPopcornUnityPluginAOS.OnGetRewardInfo += mOnGetRewardInfo;
        IgawAdPopcornUnityPluginAOS.OnDidGiveRewardItemRequestResult += mOnDidGiveRewardItemRequestResult;

        IgawAdPopcornUnityPluginAOS.getInstance().setAdPopcornTotalRewardInfoEventListener();
        IgawAdPopcornUnityPluginAOS.OnEarnableTotalRewardInfo += mOnEarnableTotalRewardInfo;
        //=== Event Listener

    }

    /// <summary>
    /// OfferWall open
    /// </summary>
    public void Button_OpenOfferWall()
    {
        IgawAdPopcornUnityPluginAOS.getInstance().openOfferwall();
    }

    void mOnClosedOfferwallPage(object sender, System.EventArgs args)
    {
        // 오퍼월이 dismiss가 되었을때, 미수령 리워드 목록(client reward)을 가져온다.
        IgawAdPopcornUnityPluginAOS.getInstance().getClientPendingRewardItems();
    }

    void mOnGetRewardInfo(object sender, APClientRewardItem apClientRewardItem)
    {
        string campaignKey = apClientRewardItem.campaignKey;    //캠페인키
        string rewardKey = apClientRewardItem.rewardKey;    //리워드키
        string campaignName = apClientRewardItem.campaignName;   //캠페인명
        long quantity = apClientRewardItem.quantity;  //상품량
        string cv = apClientRewardItem.cv;


        // Only the latest key is kept, so a later reward overwrites an earlier one before its
        // result arrives.
        getRewardKey = rewardKey;

        Debug.Log(" mOnGetRewardInfo   campaignkey  " + campaignKey);
        Debug.Log(" mOnGetRewardInfo   rewardkey    " + rewardKey);
        Debug.Log(" mOnGetRewardInfo   quantity     " + quantity);
        Debug.Log(" mOnGetRewardInfo   cv " + quantity);

        // Tells the plugin this item was handed out, using the cv and reward key carried by this
        // same item.
        IgawAdPopcornUnityPluginAOS.getInstance().didGiveRewardItem(cv, rewardKey);

        // The notice is shown right away, without waiting for the give-result callback to report
        // success.
        CErrorMsgMold tblock = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
        tblock.SetErrorMsg("리워드가 지급 되었습니다.\n우편함을 확인해 주세요");
    }

    void mOnDidGiveRewardItemRequestResult(object sender, APDidGiveRewardItemResult apDidGvieRewardItemResult)
    {
        bool isSuccess = apDidGvieRewardItemResult.isSuccess;
        string completedRewardKey = apDidGvieRewardItemResult.completedRewardKey;


        checkRewardKey = completedRewardKey;

        bool isOverlapped = false;
        // Counts the result as matching when the completed key equals the last key received; the
        // outcome is only written to the log.
        if (getRewardKey.Equals(checkRewardKey))
        {
            isOverlapped = true;
        }

        Debug.Log("is Reward Receive :" + isSuccess);
        Debug.Log("is Reward Overlapped :" + isOverlapped);
        Debug.Log("mOnDidGiveRewardItemRequestResult   rewardkey " + completedRewardKey);
    }

    void mOnEarnableTotalRewardInfo(object sender, APTotalRewardInfo apTotalRewardInfo)
    {
        Debug.Log("################# mOnEarnableTotalRewardInfo   queryResult    ################### " + apTotalRewardInfo.queryResult);
        Debug.Log("################# mOnEarnableTotalRewardInfo   totalCount    ################### " + apTotalRewardInfo.totalCount);
        Debug.Log("################# mOnEarnableTotalRewardInfo   totalReward    ################### " + apTotalRewardInfo.totalReward);
    }

    void OnDestroy()
    {
        // Detaching here stops the static events from calling handlers on a destroyed object.
        IgawAdPopcornUnityPluginAOS.OnClosedOfferWallPage -= mOnClosedOfferwallPage;
        IgawAdPopcornUnityPluginAOS.OnGetRewardInfo -= mOnGetRewardInfo;
        IgawAdPopcornUnityPluginAOS.OnDidGiveRewardItemRequestResult -= mOnDidGiveRewardItemRequestResult;
        IgawAdPopcornUnityPluginAOS.OnEarnableTotalRewardInfo -= mOnEarnableTotalRewardInfo;
    }

    void OnOfferWallRewardReq()
    {


    }
}
