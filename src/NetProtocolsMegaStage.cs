/*
 * Serializable request and answer shapes for the mega-stage save call and a URL lookup, matched by
 * field name when JsonUtility reads and writes them. The answer nests a Result holding four record
 * classes with identical layouts: previous and current records for both the winner and the player.
 * It also holds winState and score as strings. Only public fields are serialized.
 */
using System;

////////////////////////////////////////////////////////////////////////////////
//Base Class
[System.Serializable]
public class GameSaveMegaStageReq
{
    public string method;
    public string zone;
    public int pid;
    public string auth;
    /// <summary>
    /// MegaStageResultManager passes its isWin value here, which is 1 on the only path that builds
    /// this request.
    /// </summary>
    public int isClear;
    public string skill;
    public int coupon;
    public float score;
    public int moveCnt;
    public int touchCnt;
    public int leftMove;
    public int leftTime;
    /// <summary>
    /// Mirrors score: bb copies score into it, and MegaStageResultManager fills it from the same
    /// game score.
    /// </summary>
    public float b;
    public string sArray;
    /// <summary>
    /// Not assigned by MegaStageResultManager, which sends the version as a separate post parameter
    /// instead.
    /// </summary>
    public string version;

    public void bb()
    {
        b = score;
    }
}

[System.Serializable]
public class GameSaveMegaStageAns
{
    public string status;
    public string elapsed;
    public string reason;
    public Result result;
    public string auth;

    [Serializable]
    public class Result
    {
        public WinnerRecordPrev winnerRecordPrev;
        public WinnerRecord winnerRecord;
        public MyRecordPrev myRecordPrev;
        public MyRecord myRecord;
        /// <summary>
        /// winState is compared against the strings 1 to 4. score is also text, and the panels
        /// display it with a suffix appended.
        /// </summary>
        public string winState;
        public string score;
    }

    [Serializable]
    public class WinnerRecordPrev
    {
        public string rank;
        /// <summary>
        /// CMegaWinPanel treats a null value here as meaning there was no previous master.
        /// </summary>
        public string selectedCharacterId;
        public int isDralelor;
        public string nickName;
        public string score;
    }

    [Serializable]
    public class MyRecordPrev
    {
        public string rank;
        public string selectedCharacterId;
        public int isDralelor;
        public string nickName;
        public string score;
    }

    [Serializable]
    public class WinnerRecord
    {
        public string rank;
        public string selectedCharacterId;
        public int isDralelor;
        public string nickName;
        public string score;
    }

    [Serializable]
    public class MyRecord
    {
        public string rank;
        public string selectedCharacterId;
        public int isDralelor;
        public string nickName;
        public string score;
    }
}

/// <summary>
/// Request and answer pair for looking up two server URLs, carrying the same identity fields as the
/// save request.
/// </summary>
[System.Serializable]
public class NetUrlReq
{
    public string method;
    public string zone;
    public int pid;
    public string auth;
}

[System.Serializable]
public class NetUrlAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public string urlNet;
        public string urlNetChat;
    }
}
