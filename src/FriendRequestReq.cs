/*
 * Body of friend.invite.list: the player's id, zone and auth token, taken from the login and zone
 * replies.
 */
using UnityEngine;

public class FriendRequestReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;
}
