/*
 * Reply shape for a friend removal call, with status, reason and a Result of msg and ok.
 */
using System;
using UnityEngine;

public class FriendRemoveAns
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
}
