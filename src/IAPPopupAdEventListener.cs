/// <summary>
/// Callbacks for popup ad load and show outcomes, with error details, and close.
/// </summary>
internal interface IAPPopupAdEventListener
{
    void OnLoadPopupAdSuccess();

    void OnLoadPopupAdFailure(int errorCode, string errorMessage);

    void OnShowPopupAdSuccess();

    void OnShowPopupAdFailure(int errorCode, string errorMessage);

    void OnPopupAdClose();
}
