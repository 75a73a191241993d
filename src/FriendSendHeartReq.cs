/*
 * Request fields for the heart-send call, written with JsonUtility.ToJson.
 */
using UnityEngine;

public class FriendSendHeartReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;

    public string zone_otherId;
}
