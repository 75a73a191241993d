/*
 * Serializable delete request fields: pid, method, zone and auth.
 */
using System;

[Serializable]
public class UserDelReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;
}
