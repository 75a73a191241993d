/*
 * Serializable answer for WinnerMy requests: status, reason, auth, and a result holding an array
 * of WinnerMyList entries plus message text and title.
 */
using System;
using UnityEngine;

[Serializable]
public class WinnerMyAns
{
  

    [Serializable]
    public class Result
    {
        [Serializable]
        public class WinnerMyList
        {
            public string regTime;
            // 룰렛 이미지 
            public string imgUrlRoulette;     
            // 받은사람 
            public string RECEIVERMOBILE; 
            // sms 발송?
            public int SMS_STATUS;     
            /// <summary>
            /// Each entry carries its own msg, separate from the result-level msg.
            /// </summary>
            public string msg;
        }

        public WinnerMyList[] winnerMyList;

        public string msg;
        public string title;
    }

    public string status;
    public string reason;
    public Result result;
    public string auth;


}
