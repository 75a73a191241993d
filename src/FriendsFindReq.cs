/*
 * Search request body: nickName holds the name to look up, and the other fields come from the
 * caller's login and zone replies.
 */
using UnityEngine;

public class FriendsFindReq
{
    public int pid;
    public string nickName;
    public string method;
    public string zone;
    public string auth;
}
