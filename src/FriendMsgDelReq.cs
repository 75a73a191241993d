// friend.msg.del / friend.msg.del.all request
[System.Serializable]
public class FriendMsgDelReq
{
	public int pid;
	/// <summary>
	/// id has the type of FriendMsgListAns.Result.MsgList.id.
	/// </summary>
	public int id;
	public string method;
	public string zone;
	public string auth;
}
