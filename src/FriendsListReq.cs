/*
 * Request fields for the friend list call, written with JsonUtility.ToJson.
 */
using UnityEngine;

public class FriendsListReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;
}
