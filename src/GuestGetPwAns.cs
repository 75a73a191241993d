// guest.get.pw answer
[System.Serializable]
public class GuestGetPwAns
{
	/// <summary>
	/// IapSample's answers treat status "ok" as success and otherwise show reason with the result's
	/// title and msg.
	/// </summary>
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public int ok;
		public string emailHint;
		public string msg;
		public string title;
	}
}
