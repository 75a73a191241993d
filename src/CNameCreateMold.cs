/*
 * Collects a nickname and turns it into a new account. Update caps the input at 16 counted bytes
 * and shows how many remain. The nick button posts nickName.check to the apiUrl from the stored
 * zone answer, and an available name opens the select panel with a confirmation message.
 * Confirming posts user.join with device, zone and, after a Facebook login, the Facebook id; a
 * successful answer is stored as the login answer before LoginManager.GoLogin takes over, so
 * CGamePlayerMgr.mZoneAns must already hold a zone answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CNameCreateMold : MonoBehaviour
{
    public LoginManager mpLoginManager;

    public CNameCreatePanel mpNameCreatePanel;
    public InputField mpNameInputField;
    public CNameCreateSelectPanel mpNameCreateSelectPanel;
    public Text mpCntText;

    public void SetLoginManager(LoginManager tpLoginManager)
    {
        mpLoginManager = tpLoginManager;
    }

    public void Create()
    {
        mpNameCreatePanel = GetComponentInChildren<CNameCreatePanel>();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }



    void Update()
    {
        // Runs every frame, and only the last character is dropped each time, so input over the
        // limit shrinks by one character per frame; e.g. 9 Hangul syllables count 18, and one is
        // removed to reach 16.
        if (GetStringLength(mpNameInputField.text) > 16)
        {
            mpNameInputField.text = mpNameInputField.text.Substring(0, mpNameInputField.text.Length - 1);
        }
        // The counter shows 16 minus the counted length, e.g. 3 Hangul syllables and 2 Latin
        // letters count 8 and display 8.
        mpCntText.text = "(" + (16 - GetStringLength(mpNameInputField.text)) + " Byte) 입력가능";
    }

    /// <summary>
    /// Counts a character with a zero high byte, such as A (0x41), as 1 and a character such as the
    /// Hangul syllable U+AC00 as 2; an empty string gives 0.
    /// </summary>
    public int GetStringLength(string tString)
    {
        char[] tpChars = tString.ToCharArray();
        int tLength = 0;
        for (int i = 0; i < tpChars.Length; i++)
        {
            var tparg1 = (byte)((tpChars[i] & 0xFF00) >> 7);
            var tparg2 = (byte)(tpChars[i] & 0xFF);
            if (tparg1 == 0)
            {
                tLength += 1;
            }
            else
            {
                tLength += 2;
            }
        }
        return tLength;
    }

    public void Exit()
    {
        CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
        tpErrorMsgMold.SetExit();
    }

    public void OnChanged_NameField()
    {
        Debug.Log("넥네임 인풋 필드값 변경");
    }

    public void End_NameField()
    {
        Debug.Log("닉네임 인풋 필드값 완료");
    }

    public void OnClickBtn_Nick()
    {
        OnNickNameCheckReq();
    }
    public void OnNickNameCheckReq()
    {
        string tpBase = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tpPostInfomation = null;

        tpPostInfomation = new Dictionary<string, string>();

        NickNameCheckReq tpNickNameCheckReq = new NickNameCheckReq();
        tpNickNameCheckReq.method = "nickName.check";
        tpNickNameCheckReq.nickName = mpNameInputField.text;

        string tpJson = string.Empty;
        tpJson = JsonUtility.ToJson(tpNickNameCheckReq);
        tpPostInfomation.Add("data", tpJson);

        // Only when the application version string is exactly 9.02 is a second form field named
        // version sent next to data.
        if(Application.version == "9.02")
        {
            tpPostInfomation.Add("version", Application.version);
        }
        

        CGameClient.GetInst().post(tpBase, tpPostInfomation, this, OnNickNameCheckAns);
    }

    public void OnNickNameCheckAns(string tJsonString)
    {
        NickNameCheckAns tpNickNameCheckAns = JsonUtility.FromJson<NickNameCheckAns>(tJsonString);
        // A status ok answer whose result.ok is not 1 does nothing, so neither the panel nor an
        // error appears.
        if (tpNickNameCheckAns.status == "ok")
        {
            if (tpNickNameCheckAns.result.ok == 1)
            {
                mpNameCreateSelectPanel.Open();
                // The message wraps the chosen name in a rich-text colour tag before the
                // availability question.
                mpNameCreateSelectPanel.mpContentText.text = "<Color='#FFE901FF'>" + mpNameInputField.text + "</Color> 는(은) 사용 가능한 닉네임입니다. \n 사용하시겠습니까?";
            }
        }
        else
        {
            
            Debug.Log(tpNickNameCheckAns.reason);
            CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMsgMold.SetErrorMsgNickChk(tpNickNameCheckAns.reason, tpNickNameCheckAns.result);
        }
    }

    public void OnClickBtn_NameConfirm()
    {
        // The select panel closes first; the nickname sent is whatever the input field holds at
        // this click.
        mpNameCreateSelectPanel.Close();

        string tpBase = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tpPostInfomation = null;

        tpPostInfomation = new Dictionary<string, string>();

        JoinReq tpJoinReq = new JoinReq();
        tpJoinReq.method = "user.join";

        // The Facebook fields are filled only when mFBID is not the empty string, which
        // OnGetZoneReq(string) sets; fids carries this player's picture URL or none, not friend
        // ids.
        if (CGamePlayerMgr.GetInst().mFBID != string.Empty)
        {
            Debug.Log("FB : " + CGamePlayerMgr.GetInst().mFBID);
            tpJoinReq.idType = "fid";
            tpJoinReq.idValue = CGamePlayerMgr.GetInst().mFBID;
            tpJoinReq.fids = CGamePlayerMgr.GetInst().mFBmyUrl;
        }

        tpJoinReq.udid = SystemInfo.deviceUniqueIdentifier;
        tpJoinReq.market = CGamePlayerMgr.GetInst().mMarket;
        tpJoinReq.version = Application.version;
        tpJoinReq.device = SystemInfo.deviceModel;
        tpJoinReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone; ;
        tpJoinReq.lang = Application.systemLanguage.ToString();
        tpJoinReq.nickName = mpNameInputField.text;
        tpJoinReq.pushId = CGamePlayerMgr.GetInst().mPushID;
        tpJoinReq.processorType = SystemInfo.processorType;
        

        string tpJson = string.Empty;
        tpJson = JsonUtility.ToJson(tpJoinReq);
        Debug.Log(tpJson);
        tpPostInfomation.Add("data", tpJson);

        if (Application.version == "9.02")
        {
            tpPostInfomation.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tpBase, tpPostInfomation, this, OnJoinAns);
    }

    public void BtnSound()
    {
        SoundController.Sound.Click();
    }

    public void OnJoinAns(string tJsonString)
    {
        JoinAns tpJoinAns = JsonUtility.FromJson<JoinAns>(tJsonString);
        Debug.Log(tJsonString);
        if (tpJoinAns.status == "ok")
        {
            // A successful join builds a fresh LoginAns from the join answer's auth and result and
            // stores it in CGamePlayerMgr.
            CGamePlayerMgr.GetInst().mLoginAns = new LoginAns();
            CGamePlayerMgr.GetInst().mLoginAns.auth = tpJoinAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result = tpJoinAns.result;

            // A uuid in the answer is stored under uuid; without one the device id is stored under
            // udid instead.
            if(CGamePlayerMgr.GetInst().mLoginAns.result.info.uuid != null)
            {
                PlayerPrefs.SetString("uuid", CGamePlayerMgr.GetInst().mLoginAns.result.info.uuid);
            }
            else
            {
                PlayerPrefs.SetString("udid", SystemInfo.deviceUniqueIdentifier);
            }
            
            // Closes this screen and the login screen before LoginManager.GoLogin takes over.
            Close();
            mpLoginManager.mpLoginMold.Close();
            mpLoginManager.GoLogin();
        }
        else
        {
            Debug.Log(tpJoinAns.reason);
            CErrorMsgMold tpErrorMsgMold = (CErrorMsgMold)Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMsgMold.SetErrorMsgJoin(tpJoinAns.reason, tpJoinAns.result);
        }
    }
}
