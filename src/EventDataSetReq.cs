// event.set request
[System.Serializable]
public class EventDataSetReq
{
	public int pid;
	public string method;
	public string zone;
	public string auth;
	/// <summary>
	/// phone and email match the fields of event.get's answer result.
	/// </summary>
	public string phone;
	public string email;
}
