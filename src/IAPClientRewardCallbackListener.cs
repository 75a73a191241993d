/// <summary>
/// Callbacks for reward info lookup and for the result of giving a reward item.
/// </summary>
internal interface IAPClientRewardCallbackListener
{
    void onGetRewardInfo(bool isSuccess, string message, string campaignKey, string campaignName, long quantity, string cv, string rewardKey);

    void onDidGiveRewardItemResult(bool isSuccess, string message, int resultCode, string completedRewardKey);
}
