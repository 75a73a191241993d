#if UNITY_ANDROID
using UnityEngine;

/* Android Connector for OfferwallListener */

/// <summary>
/// Ap offerwall listener connector.
/// </summary>
internal class APOfferwallListenerConnector : AndroidJavaProxy {

    /// <summary>
    /// The listener.
    /// </summary>
	IAPOfferwallEventListener listener;

	public const string ANDROID_UNITY_OFFERWALL_CALLBACK_CLASS_NAME = "com.igaworks.adpopcorn.plugin.unity.IAPUnityOfferwallEventListener";

    /// <summary>
    /// Initializes a new instance of the <see cref="APOfferwallListenerConnector"/> class.
    /// </summary>
    /// <param name="listener">Listener.</param>
    internal APOfferwallListenerConnector(IAPOfferwallEventListener listener) : base(ANDROID_UNITY_OFFERWALL_CALLBACK_CLASS_NAME) {
		this.listener = listener;
	}

    /// <summary>
    /// Raises the closed offer wall page event.
    /// </summary>
	void OnClosedOfferWallPage()
	{
		if (listener != null)
		{
			listener.OnClosedOfferWallPage();
		}
	}

}
#endif
