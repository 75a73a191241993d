// gift.msg.cnt request
[System.Serializable]
public class GiftMsgCntReq
{
	/// <summary>
	/// Only session fields are sent; the counts come back in result.info.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
