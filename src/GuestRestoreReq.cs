// guest.restore request
[System.Serializable]
public class GuestRestoreReq
{
	public int pid;
	public string method;
	public string zone;
	public string auth;
	public string nickName;
	/// <summary>
	/// Serialized by JsonUtility under this exact field name, so renaming pw changes the JSON key.
	/// </summary>
	public string pw;
}
