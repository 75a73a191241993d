/*
 * Serializable delete answer: status, reason, and a result with message text and title.
 */
using System;

[Serializable]
public class UserDelAns
{
    [Serializable]
    public class Result
    {
        public string msg;
        public string title;
    }

    public string status;
    public string reason;
    public Result result;
}
