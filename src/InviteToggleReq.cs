// network.toggle request
[System.Serializable]
public class InviteToggleReq
{
	public int pid;
	/// <summary>
	/// method names the server call, as IapSample sets "store.bill.token".
	/// </summary>
	public string method;
	public string zone;
	public string auth;
}
