// user.join request
[System.Serializable]
public class JoinReq
{
	/// <summary>
	/// JsonUtility writes every public field of this class, so each one here becomes a key in the
	/// request JSON.
	/// </summary>
	public string method;
	public string zone;
	public string udid;
	public string idType;	// "fid" for a Facebook account
	public string idValue;
	public string fids;
	public string market;
	public string version;
	public string device;
	public string lang;
	public string nickName;
	public string pushId;
	public string processorType;
}
