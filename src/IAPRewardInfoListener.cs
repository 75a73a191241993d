/// <summary>
/// Callback with query success, total count and total reward text.
/// </summary>
internal interface IAPRewardInfoListener
{
    void OnEarnableTotalRewardInfo(bool queryResult, int totalCount, string totalReward);
}
