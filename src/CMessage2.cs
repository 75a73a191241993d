/*
 * One friend-invitation row in the message list. A click posts a "friend.msg.del" request with
 * mId. On "ok", the auth, message count and message list in CGamePlayerMgr are replaced and the
 * content rebuilds its rows; otherwise the reason and result go to the error mold.
 * SetMessageContent must be called before a click.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


//-----------------
/// 메시지 (친구초대)에 붙음  
//-----------------
public class CMessage2 : MonoBehaviour {
    public Text         mpMessageTitleText;     //타이틀 텍스트 
    public Text         mpMessageContentText;   //컨텐츠 텍스트
    public Text         mpCloseText;            //닫기 텍스트
    /// <summary>
    /// Server id of this message, sent as the id of the delete request.
    /// </summary>
    public int          mId;

    /// <summary>
    /// Position in msgList, set by CMessageContent.
    /// </summary>
    public int mIndex;

    public CMessageContent  mpMessageContent; 

    public void Create(){}
    public void Open(){
        gameObject.SetActive (true);
    }
    public void Close(){
        gameObject.SetActive (false);
    }
    public void Destroy(){
        Destroy(gameObject);
    }

    //---클릭 버튼---
    public void OnClickBtn_Message()
    {
        SoundController.Sound.Click();
        OnFriendMsgDelReq();
    }


    public void SetMessageContent(CMessageContent tpMessageContent){
        mpMessageContent = tpMessageContent;
    }
    private void OnFriendMsgDelReq(){
        string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> tPostDic = null;
        tPostDic			= new Dictionary<string, string>();

        FriendMsgDelReq tFriendMsgDelReq = new FriendMsgDelReq();
        tFriendMsgDelReq.method = "friend.msg.del";
        tFriendMsgDelReq.id     = mId;
        tFriendMsgDelReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tFriendMsgDelReq.zone	= CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tFriendMsgDelReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tFriendMsgDelReq);

        tPostDic.Add("data", tJsonString);
		// The version entry is added only when the app version is exactly "9.02".
		if(Application.version == "9.02"){
			tPostDic.Add("version", Application.version);
		}
        CGameClient.GetInst().post(tUrl, tPostDic, this, OnFriendMsgDelAns);
    }
    private void OnFriendMsgDelAns(string tJsonString){
        FriendMsgDelAns tFriendMsgDelAns;
        tFriendMsgDelAns = JsonUtility.FromJson<FriendMsgDelAns>(tJsonString);
        if (tFriendMsgDelAns.status == "ok") {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tFriendMsgDelAns.auth;
            // The count and list come back from the server after the delete, so the stored ones
            // are replaced rather than edited.
            CGamePlayerMgr.GetInst().mFriendMsgListAns.result.info.msgCnt = tFriendMsgDelAns.result.info.msgCnt;
            CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList = tFriendMsgDelAns.result.msgList;
            
            // Rebuilds every row, this one included, from the replaced msgList.
            mpMessageContent.MessageDestroy();
            mpMessageContent.StartTest();
        }
        else {
            CErrorMsgMold tpErrorMsgMold = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMsgMold.SetErrorMsgOnFriend(tFriendMsgDelAns.reason, tFriendMsgDelAns.result);
        }
    }
    
}
