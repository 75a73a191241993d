using System;

/// <summary>
/// Friend search by nickname. The field names are the JSON keys the server reads.
/// </summary>
[System.Serializable]
public class NetFriendSearchReq
{
	public string method;
	public string zone;
	public int pid;
	public string nickName;
	public string auth;
}

[System.Serializable]
public class NetFriendSearchAns
{
	public string status;
	public string reason;
	public Result result;

	[Serializable]
	public class Result
	{
		public string msg;
		public string socketId;     // Chat 서버 소켓 번호
		public int coin;			// 보유 코인
		public int cashPoint;		// 보유 캐시
		public int isOffline;		// 0:접속중, 1:오프라인
	}
}
