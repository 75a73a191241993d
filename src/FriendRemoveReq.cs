/*
 * Request fields for the friend removal call, written with JsonUtility.ToJson.
 */
using UnityEngine;

public class FriendRemoveReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;

    public string zone_otherId;
}
