/// <summary>
/// Mirrors NoticeListVideoAns for the plain notice list with the same envelope. Each notice drops
/// the video fields and adds the event-popup image and flag.
/// </summary>
public class NoticeLlistAns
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
		public int sort;
		public int timeZone;
		public int Index;
		public string imgUrlEventPopup;
		public int isEventPopup;
	}
}
