/*
 * Reply to friend.invite.list; CRequestFriendsListPanel reads status and makes one row per
 * inviteList entry, and an empty array shows its info text.
 */
using System;
using UnityEngine;

public class FriendRequestAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public string msg;
        public InviteList[] inviteList;
    }


    [Serializable]
    public class InviteList
    {
        public string zone_pid;
        public string nickName;
        public string selectedCharacterId;
        public int isDralelor;
    }
}
