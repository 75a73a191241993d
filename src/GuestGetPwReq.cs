// guest.get.pw request
[System.Serializable]
public class GuestGetPwReq
{
	public int pid;
	public string method;
	public string zone;
	/// <summary>
	/// As in IapSample's requests, pid is mLoginAns.result.info.id.
	/// </summary>
	public string auth;
	public string nickName;
}
