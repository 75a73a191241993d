// user.login request
[System.Serializable]
public class LoginReq
{
	public string method;
	public string zone;
	/// <summary>
	/// Unlike JoinReq, this request carries uuid as well as udid, and has no nickName or idType
	/// fields.
	/// </summary>
	public string uuid;
	public string udid;
	public string market;
	public string version;
	public string device;
	public string lang;
	public string fids;
	public string pushId;
	public string processorType;
}
