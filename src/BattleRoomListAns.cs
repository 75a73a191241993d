/*
 * Serializable data holder for a battle room list: an array of rooms whose fields, counts
 * included, are all strings.
 */
using System;
using UnityEngine;

//==================================
// 배틀 룸 리스트 파싱하기
//==================================
[System.Serializable]
public class BattleRoomListAns
{
	/// <summary>
	/// Each entry describes one room; values such as player counts stay strings, so numeric
	/// comparisons need parsing first.
	/// </summary>
	public Room[] rooms;
	
	[System.Serializable]
	public class Room
	{
		public string roomNo;
		public string hostNickName;
		public string battleMode;
		public string missionType;
        public string giftType;
        public string giftCnt;
        public string state;
        public string totPlayerCnt;
        public string curPlayerCnt;
	}
}
