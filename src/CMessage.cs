/*
 * One gift row in the message list. A click posts a "gift.get" request with mId. On "ok", the
 * answer is copied into the login data of CGamePlayerMgr, and each is* flag equal to 1 adds its
 * own group of fields and its panel refresh; the whole list is then destroyed and rebuilt. On
 * failure, "close_ck" shows an expired-message error and removes only this row, while any other
 * reason goes to the error mold. SetMessageContent must be called before a click, since both the
 * success path and "close_ck" reach the list through mpMessageContent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


//-----------------
/// 메시지 (선물)에 붙느넛  
//-----------------
public class CMessage : MonoBehaviour {
    public Text         mpMessageTitleText;     //타이틀 텍스트 
    public Text         mpMessageContentText;   //컨텐츠 텍스트
    public Text         mpCloseText;            //닫기 텍스트
    public Image        mpItemImg;
    /// <summary>
    /// Server id of this gift, sent as the request id.
    /// </summary>
    public int          mId;

    /// <summary>
    /// Position of this gift in receiveBonusList, set by CMessageContent.
    /// </summary>
    public int          mIndex;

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
        OnGiftGetReq();
    }


    public void SetMessageContent(CMessageContent tpMessageContent){
        mpMessageContent = tpMessageContent;
    }
    private void OnGiftGetReq(){
        string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> tPostDic = null;
        tPostDic			= new Dictionary<string, string>();

        GiftGetReq	        tGiftGetReq = new GiftGetReq();
		tGiftGetReq.method	= "gift.get";
		tGiftGetReq.id      = mId;
        tGiftGetReq.pid  = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		tGiftGetReq.zone	= CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tGiftGetReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tGiftGetReq);

        tPostDic.Add("data", tJsonString);
		// The version entry is added only when the app version is exactly "9.02".
		if (Application.version == "9.02") {
			tPostDic.Add ("version", Application.version);
		}
        CGameClient.GetInst().post(tUrl, tPostDic, this, OnGiftGetAns);
    }
	private void OnGiftGetAns(string tJsonString){
        GiftGetAns tGiftGetAns;
        tGiftGetAns = JsonUtility.FromJson<GiftGetAns>(tJsonString);
        if (tGiftGetAns.status == "ok") {
            // On success, the auth, gift count and bonus list are replaced whichever flags the
            // answer sets.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tGiftGetAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt = tGiftGetAns.result.info.gift_msg_cnt;
            CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList = tGiftGetAns.result.receiveBonusList;
            
            //케릭터
            if(tGiftGetAns.result.isCharacter == 1) {
                CGamePlayerMgr.GetInst().mLoginAns.result.characterList = tGiftGetAns.result.characterList;
                // The dictionary is rebuilt from the new list before the character panel refresh,
                // and the skill data is then replaced the same way.
                CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();
                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.mpCharacterMold.CharItemRefresh();

                CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = tGiftGetAns.result.info.skill;
                CGamePlayerMgr.GetInst().CreateSkillDIC();
                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.mpCharacterMold.mpSkillPanel.Create();
            }
            //쿠폰
            if(tGiftGetAns.result.isCoupon == 1) {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = tGiftGetAns.result.info.mainCoupon;

                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString(); //상단 코인바에 값을 변경하기위해서
            }
            // setMoney runs once when any of the three flags is 1, after all the flagged values
            // are copied.
            if (tGiftGetAns.result.isHp == 1 || tGiftGetAns.result.isCoin == 1 || tGiftGetAns.result.isCashPoint == 1)
            {
                if (tGiftGetAns.result.isHp == 1)
                {
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = tGiftGetAns.result.info.hp;
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = tGiftGetAns.result.info.hpRefillTimeLeft;
                }
                if (tGiftGetAns.result.isCoin == 1)
                {
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = tGiftGetAns.result.info.coin;
                }
                if (tGiftGetAns.result.isCashPoint == 1) {
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = tGiftGetAns.result.info.cashPoint;
                }
                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.setMoney();
            }

            if (tGiftGetAns.result.isSkill == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = tGiftGetAns.result.info.skill;
                CGamePlayerMgr.GetInst().CreateSkillDIC();
                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.mpCharacterMold.mpSkillPanel.Create();
            }
            
            // MessageDestroy destroys every row, this one included, and resets the list; StartTest
            // then builds rows from the replaced bonus list. Unity destroys objects at the end of
            // the frame, so both calls still finish.
            mpMessageContent.MessageDestroy();
            mpMessageContent.StartTest();
        }
        else {
			Debug.Log (tGiftGetAns.reason);
            if (tGiftGetAns.reason == "close_ck")
            {
                CErrorMsgMold tCErrorMsgMold = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                tCErrorMsgMold.mpErrorMsgText.text = "기간이 지난 메시지 입니다.";
                // Removing this row from the list first keeps a later MessageDestroy from
                // destroying it a second time.
                mpMessageContent.mpMessageList.Remove(this);
                Destroy();
            }
            else
            {
                CErrorMsgMold tpErrorMsgMold = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                // Any other reason is handed to the error mold together with the result from the
                // answer.
                tpErrorMsgMold.SetErrorMsgGiftALL(tGiftGetAns.reason, tGiftGetAns.result);
            }
        }
    }
    
}
