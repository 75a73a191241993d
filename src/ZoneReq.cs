using System;

[Serializable]
public class ZoneReq
{
    public string method;
    // 내부 registry 값 
    public string uuid;		
    // device id 
    public string udid;	
    // package name 의 version 
    public string version;
    public string market;
    // android 기본 id 
    public string idType;
    // android 기본 id value
    public string idValue;
    // 뉴유저 = 0, 이전유저 = 1 
    public int isOld;
    /// <summary>
    /// Leaves out udid and the id fields, so logging this request shows no device identifiers.
    /// </summary>
    public override string ToString()
    {
        return string.Format("method : {0}, uuid : {1}, version : {2}", method, uuid, version);
    }
}
