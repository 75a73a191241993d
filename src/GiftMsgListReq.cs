// gift.msg.list request
[System.Serializable]
public class GiftMsgListReq
{
	/// <summary>
	/// In notice.list.video's request, pid is mLoginAns.result.info.id and zone is
	/// mZoneAns.result.zone.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
