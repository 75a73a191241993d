/*
 * Body of friend.recommend.list; CRecommendedFriendsList fills all four fields before
 * JsonUtility.ToJson.
 */
using UnityEngine;

public class RecommendedListReq
{

    public int pid;
    public string method;
    public string zone;
    public string auth;
}
