// event.info.get request
[System.Serializable]
public class EventInfoGetReq
{
	/// <summary>
	/// Its answer carries two roulette lists and winnerRateSum; this request sends only session
	/// fields.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
