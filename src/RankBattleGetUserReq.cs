/*
 * Request body for fetching a ranked battle opponent, serialized with JsonUtility.
 */
#pragma warning disable 0649
using UnityEngine;

[System.SerializableAttribute]
public class RankBattleGetUserReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;

    public string missionType;
}
