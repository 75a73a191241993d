// event.info.get.closedateSpecial request
[System.Serializable]
public class EventInfoGetClosedateSpecialReq
{
	/// <summary>
	/// This answer's closedateSpecial is a float, unlike the int in event.get's result.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
