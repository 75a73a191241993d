/*
 * Request fields for the invite-reject call, written with JsonUtility.ToJson.
 */
using UnityEngine;

public class FriendInviteRejectReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;

    public string zone_otherId;
}
