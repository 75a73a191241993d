/*
 * Serializable sync answer: status, reason, and a result with a message, a title and an info
 * record of the gauge's current value, maximum and seconds left.
 */
using System;

[Serializable]
public class UserSyneAns
{
    [Serializable]
    public class Result
    {
        [Serializable]
        public class Info
        {
            // 게이지 나오기전 남은 초
            public int hpRefillTimeLeft;

            // 현재 남은 게이지
            public int hp;

            // 최대 게이지 
            public int hpMax;
        }

        public Info info;

        public string msg;
        public string title;
    }

    public string status;
    public string reason;
    public Result result;
}
