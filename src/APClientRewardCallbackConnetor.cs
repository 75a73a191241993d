#if UNITY_ANDROID
using UnityEngine;

/* Android Connector for ClientRewardCallbackListener */

/// <summary>
/// Connector client reward callback.
/// </summary>
internal class APClientRewardCallbackConnetor : AndroidJavaProxy {
    /// <summary>
    /// The listener.
    /// </summary>
	private IAPClientRewardCallbackListener listener;
	public const string ANDROID_UNITY_OFFERWALL_CLIENT_REWARD_CALLBACK_CLASS_NAME = "com.igaworks.adpopcorn.plugin.unity.IAPUnityClientRewardCallbackListener";

    /// <summary>
    /// Initializes a new instance of the <see cref="APClientRewardCallbackConnetor"/> class.
    /// </summary>
    /// <param name="listener">Listener.</param>
    internal APClientRewardCallbackConnetor(IAPClientRewardCallbackListener listener) : base(ANDROID_UNITY_OFFERWALL_CLIENT_REWARD_CALLBACK_CLASS_NAME) {
		this.listener = listener;
	}

    /// <summary>
    /// Raises the get reward info event.
    /// </summary>
    /// <param name="isSuccess">If set to <c>true</c> is success.</param>
    /// <param name="message">Message.</param>
    /// <param name="campaignKey">Campaign key.</param>
    /// <param name="campaignName">Campaign name.</param>
    /// <param name="quantity">Quantity.</param>
    /// <param name="cv">Cv.</param>
    /// <param name="rewardKey">Reward key.</param>
	void onGetRewardInfo(bool isSuccess, string message, string campaignKey, string campaignName, long quantity, string cv, string rewardKey)
	{
		if (listener != null)
		{
			listener.onGetRewardInfo(isSuccess, message, campaignKey, campaignName, quantity, cv, rewardKey);
		}
	}

    /// <summary>
    /// Raises the did give reward item result event.
    /// </summary>
    /// <param name="isSuccess">If set to <c>true</c> is success.</param>
    /// <param name="message">Message.</param>
    /// <param name="resultCode">Result code.</param>
    /// <param name="completedRewardKey">Completed reward key.</param>
	void onDidGiveRewardItemResult(bool isSuccess, string message, int resultCode, string completedRewardKey) 
	{
		if (listener != null)
		{
			listener.onDidGiveRewardItemResult(isSuccess, message, resultCode, completedRewardKey);
		}
	}

}
#endif
