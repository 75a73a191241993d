// event.video.viewCk request
[System.Serializable]
public class EventVideoViewCkReq
{
	/// <summary>
	/// pid is an int, like mLoginAns.result.info.id in notice.list.video's request.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
