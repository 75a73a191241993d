#if UNITY_ANDROID
using UnityEngine;

/* Android Connector for VideoEventListener */

/// <summary>
/// Ap video event connector.
/// </summary>
internal class APVideoEventConnector : AndroidJavaProxy {

    /// <summary>
    /// The listener.
    /// </summary>
	IAPVideoEventListener listener;

	public const string ANDROID_UNITY_VIDEO_CALLBACK_CLASS_NAME = "com.igaworks.adpopcorn.plugin.unity.IAPUnityVideoEventListener";

    /// <summary>
    /// Initializes a new instance of the <see cref="APVideoEventConnector"/> class.
    /// </summary>
    /// <param name="listener">Listener.</param>
	internal APVideoEventConnector(IAPVideoEventListener listener) : base(ANDROID_UNITY_VIDEO_CALLBACK_CLASS_NAME) {
		this.listener = listener;
	}


    /// <summary>
    /// Raises the load video ad success event.
    /// </summary>
	void OnLoadVideoAdSuccess() {
		if (listener != null) {
			listener.OnLoadVideoAdSuccess();
		}
	}

    /// <summary>
    /// Raises the load video ad failure event.
    /// </summary>
    /// <param name="errorCode">Error code.</param>
    /// <param name="errorMessage">Error message.</param>
	void OnLoadVideoAdFailure(int errorCode, string errorMessage) {
		if (listener != null) {
			listener.OnLoadVideoAdFailure(errorCode, errorMessage);
		}
	}

    /// <summary>
    /// Raises the show video ad success event.
    /// </summary>
	void OnShowVideoAdSuccess() {
		if (listener != null) {
			listener.OnShowVideoAdSuccess();
		}
	}

    /// <summary>
    /// Raises the show video ad failure event.
    /// </summary>
    /// <param name="errorCode">Error code.</param>
    /// <param name="errorMessage">Error message.</param>
	void OnShowVideoAdFailure(int errorCode, string errorMessage) {
		if (listener != null) {
			listener.OnShowVideoAdFailure(errorCode, errorMessage);
		}
	}

    /// <summary>
    /// Raises the video ad close event.
    /// </summary>
	void OnVideoAdClose() {
		if (listener != null) {
			listener.OnVideoAdClose();
		}
	}
}
#endif
