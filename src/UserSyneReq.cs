/*
 * Serializable sync request carrying method, zone and pid.
 */
using System;

[Serializable]
public class UserSyneReq
{
    public string method;
    public string zone;
    public int pid;		// req_param_get_default_pid 함수로 얻어옴 
}
