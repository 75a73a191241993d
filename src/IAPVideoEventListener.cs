/// <summary>
/// Callbacks for video ad load and show outcomes with errors, and close.
/// </summary>
internal interface IAPVideoEventListener
{
    void OnLoadVideoAdSuccess();

    void OnLoadVideoAdFailure(int errorCode, string errorMessage);

    void OnShowVideoAdSuccess();

    void OnShowVideoAdFailure(int errorCode, string errorMessage);

    void OnVideoAdClose();
}
