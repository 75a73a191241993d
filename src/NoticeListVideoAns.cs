/// <summary>
/// Holds the server reply for the video notice list. The top level carries status, failure reason
/// and the auth value, and Result wraps the message, the title and the array of notices with their
/// video fields.
/// </summary>
[System.Serializable]
public class NoticeListVideoAns
{
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		public string msg;					// 결과값이 "fail" 이면 원인 
		public string title;
		public NoticeList[] noticeList;
	}
		
	[System.Serializable]
	public class NoticeList
	{
		public int id;
		public string msg;
		public string regTime;
		public string link;
		public string imgUrl;
		public string imgUrlVideo;
		public string eventIdSpecial;
		public int isVideoReward;
		public string videoUrl;
		public int videoEndTime;
		public int sort;
		public int timeZone;
		public int Index;
	}
}
