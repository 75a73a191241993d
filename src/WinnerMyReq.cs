/*
 * Serializable WinnerMy request: pid, method, zone and auth.
 */
using System;

[Serializable]
public class WinnerMyReq
{
    public int pid;
    public string method;
    public string zone;
    public string auth;
}
