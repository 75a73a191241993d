/*
 * Reply shape for the invite-accept call, read with JsonUtility; status and reason sit at the top,
 * and Result may carry an inviteList array beside msg and ok.
 */
using System;
using UnityEngine;

public class FriendInviteAcceptAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public string msg;
        public InviteList[] inviteList;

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
