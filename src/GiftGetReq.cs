// gift.get / gift.get.all request
[System.Serializable]
public class GiftGetReq
{
	public int pid;
	/// <summary>
	/// id has the type of ReceiveBonusList.id in gift.msg.list's answer.
	/// </summary>
	public int id;
	public string method;
	public string zone;
	public string auth;
}
