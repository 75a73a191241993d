/*
 * Serializable winner list answer: status, reason, auth, and a result with winner strings, isSend
 * and message text.
 */
using System;
using UnityEngine;

[Serializable]
public class WinnerListAns
{
    [Serializable]
    public class Result
    {
        public string[] winnerList;

        public int isSend;

        public string msg;
        public string title;
    }

    public string status;
    public string reason;
    public Result result;
    public string auth;
}
