// event.video.viewCk answer
[System.Serializable]
public class EventVideoViewCkAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		/// <summary>
		/// ok is an int, not a bool, and reads 0 if the key is missing.
		/// </summary>
		public int ok;
		public string msg;
		public string title;
	}
}
