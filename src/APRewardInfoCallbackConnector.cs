#if UNITY_ANDROID
using UnityEngine;

/* Android Connector for TotalRewardInfo Callback Listener*/

/// <summary>
/// Ap reward info callback connector.
/// </summary>
internal class APRewardInfoCallbackConnector : AndroidJavaProxy {

    /// <summary>
    /// The listener.
    /// </summary>
	IAPRewardInfoListener listener;

	public const string ANDROID_UNITY_OFFERWALL_TOTAL_REWARD_INFO_CALLBACK_CLASS_NAME = "com.igaworks.adpopcorn.plugin.unity.IAPUnityRewardInfoCallbackListener";

    /// <summary>
    /// Initializes a new instance of the <see cref="APRewardInfoCallbackConnector"/> class.
    /// </summary>
    /// <param name="listener">Listener.</param>
	internal APRewardInfoCallbackConnector(IAPRewardInfoListener listener) : base(ANDROID_UNITY_OFFERWALL_TOTAL_REWARD_INFO_CALLBACK_CLASS_NAME) {
		this.listener = listener;
	}


    /// <summary>
    /// Raises the earnable total reward info event.
    /// </summary>
    /// <param name="queryResult">If set to <c>true</c> query result.</param>
    /// <param name="totalCount">Total count.</param>
    /// <param name="totalReward">Total reward.</param>
	void OnEarnableTotalRewardInfo(bool queryResult, int totalCount, string totalReward) {
		if (listener != null) {
			listener.OnEarnableTotalRewardInfo(queryResult, totalCount, totalReward);
		}
	}
}
#endif
