/*
 * Reply to friend.recommend.list, read by CRecommendedFriendsList; Result holds only the
 * recommendList array, and in these entries zone is an int.
 */
using System;
using UnityEngine;

public class RecommendedListAns
{
    public string status;
    public string reason;
    public Result result;

    [Serializable]
    public class Result
    {
        public RecommendList[] recommendList;
    }

    [Serializable]
    public class RecommendList
    {
        public int zone;
        public int pid;
        public string nickName;
        public int selectedCharacterId;
        public int isDralelor;
    }
}
