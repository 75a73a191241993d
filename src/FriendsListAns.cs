/*
 * Reply for the friend list; Result gives friendCntMax beside the friendList array, and each entry
 * carries zone, pid and zone_pid as well as isConnect and leftTime as integers.
 */
using System;
using UnityEngine;


public class FriendsListAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public string msg;
        public int friendCntMax;
        public FriendsList[] friendList;
    }


    [Serializable]
    public class FriendsList
    {
        public string zone;
        public int pid;
        public string zone_pid;
        public string nickName;
        public string selectedCharacterId;
        public int isDralelor;
        public int isConnect;
        public int leftTime;
    }
}
