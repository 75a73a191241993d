/*
 * Reply to a nickname search; Result holds one SearchFriend object, not an array, and here
 * selectedCharacterId is an int.
 */
using System;
using UnityEngine;

public class FriendsFindAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public string msg;
        public SearchFriend friend;
    }

    [Serializable]
    public class SearchFriend
    {
        public string zone;
        public int pid;
        public string nickName;
        public int selectedCharacterId;
        public int isDralelor;
    }
}
