/*
 * Models a weekly mission answer: status, reason, auth, and a result holding one main mission, an
 * array of listed missions and an info record with an isNewMissionWeek integer. Each mission has a
 * description, cnt and cntTot counts, gift details, closedate, a prize URL, a link and an isNew
 * integer.
 */
using System;
using UnityEngine;

public class WeeklyMissionAns  {

	[Serializable]
	public class Result
	{
		public string msg;
		public string title;
		public WeeklyMissionMain main;
		public WeeklyMissionList[] list;
		public WeeklyMissionInfo info;
	}

	public string status;
	public string reason;
	public string auth;
	public Result result;

	[Serializable]
	public class WeeklyMissionMain
	{
		public string desc;
		public int cnt;
		public int cntTot;
		public string giftType;
		public int giftCnt;
		public string giftName;
		public int closedate;
		public string urlPrize;
		public string txtPrize;
		public string link;
		public int isNew;
	}

	/// <summary>
	/// Mirrors WeeklyMissionMain field for field, minus txtPrize.
	/// </summary>
	[Serializable]
	public class WeeklyMissionList
	{
		public string desc;
		public int cnt;
		public int cntTot;
		public string giftType;
		public int giftCnt;
		public string giftName;
		public int closedate;
		public string urlPrize;
		public string link;
		public int isNew;
	}

	[Serializable]
	public class WeeklyMissionInfo
	{
		public int isNewMissionWeek;
	}

}
