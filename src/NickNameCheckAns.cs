/// <summary>
/// Field names must match the server's JSON keys exactly, because JsonUtility fills only the public
/// fields whose names match.
/// </summary>
[System.Serializable]
public class NickNameCheckAns
{
	public string status;				// 결과 
	public string reason;				// 결과값이 "fail" 이면 원인 
	public Result result;				// 결과값 result 
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		/// <summary>
		/// ok is an int, not a bool, so callers test it against a number.
		/// </summary>
		public int ok;						// 사용 가능 여부
		public string msg;					// 결과 메세지
		public string title;				// msg 폼 제목
	}
}
