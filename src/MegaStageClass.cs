/*
 * Data-only shapes for the mega stage exchanges. Each Req class holds the fields sent for one
 * request, and the matching Ans class holds the answer read back as status, reason and a nested
 * Result. The classes have no logic and are marked Serializable; Unity's serializer maps their
 * public fields by name, so renaming a field changes the data key it matches. PFMegaRankItem reads
 * GetMegaStageRankAns.RankingList and MyRanking rows together with
 * GetStageMegaAns.EventStage.UrlPrize.
 */
using UnityEngine;

[System.Serializable]
public class GetStageMegaReq
{
    /// <summary>
    /// Selects a stage by area alone; MegaScoreClearReq and GetMegaStageRankReq also send
    /// eventStageId.
    /// </summary>
    public int pid;
    public string method;
    public string zone;
    public string auth;
    public int area;
}


[System.Serializable]
public class GetStageMegaAns
{
    public string status;
    public string reason;
    public Result result;
    [System.Serializable]
    public class Result
    {
        public EventStage eventStage;
    }
    [System.Serializable]
    public class EventStage
    {
        public int id;
        public string beginTime;
        public string endTime;
        public string regTime;
        /// <summary>
        /// Field names must match the data keys exactly as written, including urlPrizeTxt_3 next to
        /// urlPrize1_2.
        /// </summary>
        public string urlPrize1_1;
        public string urlPrizeTxt1_1;
        public string urlPrize1_2;
        public string urlPrizeTxt_3;
        public string urlPrize2_1;
        public string urlPrizeTxt2_1;
        public string urlPrize2_2;
        public string urlPrizeTxt2_2;
        public string urlPrize3_1;
        public string urlPrizeTxt3_1;
        public string urlPrize3_2;
        public string urlPrizeTxt3_2;
        public string urlPrize4_1;
        public string urlPrizeTxt4_1;
        public string urlPrize4_2;
        public string urlPrizeTxt4_2;
        public string urlPrize5_1;
        public string urlPrizeTxt5_1;
        public string urlPrize5_2;
        public string urlPrizeTxt5_2;
        public string link;
        public string linkDetail;
        /// <summary>
        /// Array of stage settings. Each entry carries area and stage numbers plus integer values
        /// whose units are not given here; skill is kept as a string.
        /// </summary>
        public AreaList[] areaList;
        public int closedate;
        /// <summary>
        /// Each UrlPrize groups two prize image urls with their texts. For rank 1, PFMegaRankItem
        /// passes urlPrize1, urlPrizeTxt1, urlPrize2 and urlPrizeTxt2 to SetReward.
        /// </summary>
        public UrlPrize[] urlPrize;
        [System.Serializable]
        public class AreaList
        {
            public int id;
            public int area;
            public int stage;
            public int type;
            public int time;
            public int hp;
            public int cnt;
            public int gravity;
            public int blockType;
            public string skill;
            public int moveBonus;
            public int timeBonus;
        }
        [System.Serializable]
        public class UrlPrize
        {
            public string urlPrize1;
            public string urlPrizeTxt1;
            public string urlPrize2;
            public string urlPrizeTxt2;
        }
    }
}


[System.Serializable]
public class MegaScoreClearReq
{
    public string method;
    public string zone;
    public int pid;
    public string auth;
    /// <summary>
    /// Names the stage by eventStageId together with area.
    /// </summary>
    public int eventStageId;
    public int area;
}


[System.Serializable]
public class MegaScoreClearAns
{
    public string status;
    /// <summary>
    /// Only this answer has elapsed, and it is kept as a string.
    /// </summary>
    public string elapsed;
    public string reason;   
    public Result result;
    [System.Serializable]
    public class Result
    {
        /// <summary>
        /// The payload is a string inside Result, so callers read it as result.result.
        /// </summary>
        public string result;
    }
}


[System.Serializable]
public class GetMegaStageRankReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;
    public int area;
    /// <summary>
    /// Unlike GetStageMegaReq, this request sends an eventStageId alongside area.
    /// </summary>
    public int eventStageId;

}

[System.Serializable]
public class GetMegaStageRankAns
{
    public string status;
    public string reason;
    public Result result;
    [System.Serializable]
    public class Result
    {
        /// <summary>
        /// rankingList holds the board rows. my is also an array, although SetMyRankData takes one
        /// MyRanking at a time.
        /// </summary>
        public RankingList[] rankingList;
        public MyRanking[] my;
    }
    [System.Serializable]
    public class RankingList
    {
        public int rank;
        public int selectedCharacterId;
        public string nickName;
        /// <summary>
        /// The score arrives as a string and PFMegaRankItem shows it unchanged.
        /// </summary>
        public string score;
    }
    /// <summary>
    /// Has the same fields as RankingList but is a separate type, which is why PFMegaRankItem needs
    /// both SetRankData and SetMyRankData.
    /// </summary>
    [System.Serializable]
    public class MyRanking
    {
        public int rank;
        public int selectedCharacterId;
        public string nickName;
        public string score;
    }
}

[System.Serializable]
public class GetMegaStageWinnerReq
{
    public int pid;
    public string method;
    public string zone;
    /// <summary>
    /// The winner request sends no area and no stage id.
    /// </summary>
    public string auth;
}

[System.Serializable]
public class GetMegaStageWinnerAns
{
    public string status;
    public string reason;
    public Result result;

    [System.Serializable]
    public class Result
    {
        /// <summary>
        /// Each entry pairs an isWinner flag, held as an int, with a WinnerInfo.
        /// </summary>
        public IsWinnerList[] isWinnerList;
        public EventStage eventStage;
    }

    [System.Serializable]
    public class IsWinnerList
    {
        public int isWinner;
        public WinnerInfo winner;
    }

    [System.Serializable]
    public class WinnerInfo
    {
        /// <summary>
        /// rank is a string here, unlike the int rank in the ranking rows; isDralelor is an int.
        /// </summary>
        public string rank;
        public int selectedCharacterId;
        public int isDralelor;
        public string nickName;
        public string score;
    }

    /// <summary>
    /// Has the same layout as GetStageMegaAns.EventStage but is a distinct type, and its AreaList
    /// has no area field, so values cannot be passed between the two without copying.
    /// </summary>
    [System.Serializable]
    public class EventStage
    {
        public int id;
        public string beginTime;
        public string endTime;
        public string regTime;
        public string urlPrize1_1;
        public string urlPrizeTxt1_1;
        public string urlPrize1_2;
        public string urlPrizeTxt_3;
        public string urlPrize2_1;
        public string urlPrizeTxt2_1;
        public string urlPrize2_2;
        public string urlPrizeTxt2_2;
        public string urlPrize3_1;
        public string urlPrizeTxt3_1;
        public string urlPrize3_2;
        public string urlPrizeTxt3_2;
        public string urlPrize4_1;
        public string urlPrizeTxt4_1;
        public string urlPrize4_2;
        public string urlPrizeTxt4_2;
        public string urlPrize5_1;
        public string urlPrizeTxt5_1;
        public string urlPrize5_2;
        public string urlPrizeTxt5_2;
        public string link;
        public string linkDetail;
        public AreaList[] areaList;
        public int closedate;
        public UrlPrize[] urlPrize;
        [System.Serializable]
        public class AreaList
        {
            public int id;
            public int stage;
            public int type;
            public int time;
            public int hp;
            public int cnt;
            public int gravity;
            public int blockType;
            public string skill;
            public int moveBonus;
            public int timeBonus;
        }
        [System.Serializable]
        public class UrlPrize
        {
            public string urlPrize1;
            public string urlPrizeTxt1;
            public string urlPrize2;
            public string urlPrizeTxt2;
        }

    }
}
