/*
 * Body of friend.invite; CSearchFriendItem sets nickName from the row's displayed name.
 */
using UnityEngine;

public class FriendInviteSendReq
{
    public int pid;
    public string nickName;
    public string method;
    public string zone;
    public string auth;
}
