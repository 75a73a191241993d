/*
 * Reply shape for the invite-reject call; its Result holds only msg and ok, while InviteList
 * matches the row shape of the other invite replies.
 */
using System;
using UnityEngine;

public class FriendInviteRejectAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public string msg;

        public int ok;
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
