/*
 * Serializable weekly mission list request: pid, method, zone, auth.
 */
using System;

[Serializable]
public class WeeklyMissionListReq
{
    public int pid;  // default PID
    public string method;
    public string zone;
    public string auth;
}
