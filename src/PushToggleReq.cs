[System.Serializable]
public class PushToggleReq
{
	/// <summary>
	/// There is no push-state field; the request sends only identity, zone, method and auth.
	/// </summary>
	public int pid;				// 플레이어 pid
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인	    	
}
