/*
 * Request fields for the invite-accept call; JsonUtility.ToJson writes them all, zone_otherId
 * included.
 */
using UnityEngine;

public class FriendInviteAcceptReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;

    public string zone_otherId;
}
