using System;
using UnityEngine;


public class UrlInfoAns : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
/// <summary>
/// Serializable so the public field is written when the request is serialized.
/// </summary>
[Serializable]
public class UrlInfoReq
{

    public string isLive;   // open Mode
   
}
