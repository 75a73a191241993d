/*
 * Serializable winner list request: pid, method, zone and auth.
 */
using System;

[Serializable]
public class WinnerListReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;
}
