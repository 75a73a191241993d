#if UNITY_ANDROID
using UnityEngine;

/* Android Connector for PopupAdEventListener */

/// <summary>
/// Ap popup ad event connector.
/// </summary>
internal class APPopupAdEventConnector : AndroidJavaProxy {

    /// <summary>
    /// The listener.
    /// </summary>
	IAPPopupAdEventListener listener;

	public const string ANDROID_UNITY_POPUP_CALLBACK_CLASS_NAME = "com.igaworks.adpopcorn.plugin.unity.IAPUnityPopupAdEventListener";

    /// <summary>
    /// Initializes a new instance of the <see cref="APPopupAdEventConnector"/> class.
    /// </summary>
    /// <param name="listener">Listener.</param>
	internal APPopupAdEventConnector(IAPPopupAdEventListener listener) : base(ANDROID_UNITY_POPUP_CALLBACK_CLASS_NAME) {
		this.listener = listener;
	}


    /// <summary>
    /// Raises the load popup ad success event.
    /// </summary>
	void OnLoadPopupAdSuccess() {
		if (listener != null) {
			listener.OnLoadPopupAdSuccess();
		}
	}

    /// <summary>
    /// Raises the load popup ad failure event.
    /// </summary>
    /// <param name="errorCode">Error code.</param>
    /// <param name="errorMessage">Error message.</param>
	void OnLoadPopupAdFailure(int errorCode, string errorMessage) {
		if (listener != null) {
			listener.OnLoadPopupAdFailure(errorCode, errorMessage);
		}
	}

    /// <summary>
    /// Raises the show popup ad success event.
    /// </summary>
	void OnShowPopupAdSuccess() {
		if (listener != null) {
			listener.OnShowPopupAdSuccess();
		}
	}

    /// <summary>
    /// Raises the show popup ad failure event.
    /// </summary>
    /// <param name="errorCode">Error code.</param>
    /// <param name="errorMessage">Error message.</param>
	void OnShowPopupAdFailure(int errorCode, string errorMessage) {
		if (listener != null) {
			listener.OnShowPopupAdFailure(errorCode, errorMessage);
		}
	}

    /// <summary>
    /// Raises the popup ad close event.
    /// </summary>
	void OnPopupAdClose() {
		if (listener != null) {
			listener.OnPopupAdClose();
		}
	}
}
#endif
