/*
 * Plain data classes for a player's profile: currencies and progress counters, a per-level map
 * record list, and owned item counts. None of them has behavior beyond a default constructor, and
 * the map list and item data start out null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPlayerData 
{
	public string mName = string.Empty;

	public int mGold;
	public int mHeart;
	public int mCash;
	public int mMainCoupon;
	public int mSpecialCoupon;
	public int mCurrenLevel;
	public int mChallengeLevel;
	public int mFirstStart;
	public int mDay;
	public int mLastTime;
	public int mDayChkTime;

	public List<CPlayerMapData> mpPlayerMapDataList;
	public CPlayerItemData mpPlayerItemData;


	public CPlayerData()
	{
	}

}

public class CPlayerMapData
{
	public int mLevel;
	public int mScore;
	public int mLock;
	public int mStar;

	public CPlayerMapData()
	{
	}
}

public class CPlayerItemData
{
	public int mBike;
	public int mSameBlock;
	public int mBoomb;
	public int mCola;

	public CPlayerItemData()
	{
	}
}
