// friend.msg.list request
[System.Serializable]
public class FriendMsgListReq
{
	/// <summary>
	/// There is no paging field; the rows come back in one msgList array.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
