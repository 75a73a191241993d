/*
 * Declares the data shapes for the store flow: a bill-token call, a buy call, and receipt checks
 * for Android, iPhone and Onestore, each split into a request class and an answer class. Every
 * class is [System.Serializable] with public fields and no logic, so each field name is also the
 * name Unity serializes it under, and renaming a field changes that name. The requests share pid,
 * id, method, zone and auth. Each answer pairs status, reason and auth with its own nested Result.
 */
using UnityEngine;

// 구매 정보 요청
[System.Serializable]
public class StoreBillTokenReq
{
	public int pid;
	public int id;
	public string method;
	public string zone;
	public string auth;
}

// 구매 정보 응답
[System.Serializable]
public class StoreBillTokenAns
{
	public string status;
	public string reason;
	/// <summary>
	/// Each answer declares its own nested Result, so the Result types of different answers are
	/// separate types and cannot be assigned to one another.
	/// </summary>
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public string token;

		public string msg;
		public string title;
	}
}

// 구매 요청
[System.Serializable]
public class StoreBuyReq
{
	public int pid;
	public int id;
	public string method;
	public string zone;
	public string auth;
}

// 구매 응답
[System.Serializable]
public class StoreBuyAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		[System.Serializable]
		public class Info
		{
			public int cashPoint;
			public int coin;
			public int hp;
			public int hpRefillTimeLeft;
		}

		public int isCashPoint;
		public int isCoin;
		public int isHp;
		public int itemCnt;
		public int id;
		public int itemId;

		public string msg;
		public string title;
	}
}

// 구매 영수증 검증 (android) 요청
[System.Serializable]
public class StoreBillAndroidReq
{
	public int pid;
	public int id;
	public string token;
	/// <summary>
	/// Only the Android check carries a signature, while the iPhone and Onestore requests add an
	/// int isDebugMode instead.
	/// </summary>
	public string signature;
	public string method;
	public string zone;
	public string auth;

}

// 구매 영수증 검증 (android) 응답
[System.Serializable]
public class StoreBillAndroidAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		[System.Serializable]
		public class Info
		{
			public int cashPoint;
		}

		/// <summary>
		/// cashPoint is declared both here and inside Info; the two are independent fields and
		/// nothing here keeps them equal.
		/// </summary>
		public int cashPoint;

		public string msg;
		public string title;
	}
}

// 구매 영수증 검증 (iphone) 요청
[System.Serializable]
public class StoreBillIphoneReq
{
	public int pid;
	public int id;
	public string token;
	public string method;
	public int isDebugMode;
	public string zone;
	public string auth;
}

// 구매 영수증 검증 (iphone) 응답
[System.Serializable]
public class StoreBillIphoneAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		[System.Serializable]
		public class Info
		{
			public int cashPoint;
		}

		public int cashPoint;

		public string msg;
		public string title;
	}
}

// 구매 영수증 검증 (onestore) 요청
[System.Serializable]
public class StoreBillOnestoreReq
{
	public int pid;
	public int id;
	public string token;
	public int isDebugMode;
	public string method;
	public string zone;
	public string auth;
}

// 구매 영수증 검증 (onestore) 응답
[System.Serializable]
public class StoreBillOnestoreAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		[System.Serializable]
		public class Info
		{
			public int cashPoint;
		}

		public int cashPoint;

		public string msg;
		public string title;
	}
}
