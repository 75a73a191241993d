/*
 * Reply to the friend.invite call from CSearchFriendItem; that handler reads only status and
 * reason.
 */
using System;
using UnityEngine;

public class FriendInviteSendAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public int ok;
    }
}
