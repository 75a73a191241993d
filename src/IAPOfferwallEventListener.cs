/// <summary>
/// Single callback raised when the offerwall page closes.
/// </summary>
internal interface IAPOfferwallEventListener
{
    void OnClosedOfferWallPage();
}
