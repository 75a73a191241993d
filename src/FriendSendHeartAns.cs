/*
 * Reply to the heart-send call, read with JsonUtility; Result carries a msg string and the
 * integers ok and leftTime.
 */
using System;
using UnityEngine;

public class FriendSendHeartAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public string msg;
        public int ok;
        public int leftTime;
    }
}
