/*
 * Lets a guest account ask the server for the password hint needed to recover it. Open shows the
 * panel only when the "uuid" preference is empty, and otherwise spawns an error popup. The Ok
 * button builds a "guest.get.pw" request from the typed nickname and the session data held by
 * CGamePlayerMgr, then posts it as JSON under the "data" key. OnGuestGetPwAns handles the reply.
 * On success it copies the nickname and the returned email hint into the second restore panel
 * reached through mpGameInfo, opens that panel and closes this one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// 게스트 로그인V2 - 아이디 복구
public class CRestoreMold : CMold
{
    public InputField
        mpNickNameText;

    public CGameInfo
        mpGameInfo;

    public void OnClickBtn_Ok()
    {
        OnGuestGetPwReq();
    }

    public void OnClickBtn_Cancel()
    {
        Close();
    }

    public void SetGameInfo(CGameInfo tpGameInfo)
    {
        mpGameInfo = tpGameInfo;
    }

    public override void Close()
    {
        SoundController.Sound.Click();
        base.Close();
    }

    public override void Open()
    {
        SoundController.Sound.Click();
        // An unset "uuid" key reads as an empty string, so only a device with no stored id opens
        // the panel; any stored id gets the guest-only message.
        if (PlayerPrefs.GetString("uuid") == string.Empty)
        {
            base.Open();
        }
        else
        {
            CErrorMsgMold tpMold = GameObject.Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
            tpMold.SetErrorMsg("게스트 로그인 전용입니다.");
        }
    }

    public void OnGuestGetPwReq()
    {
        string uOriginalUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //Http 통신
        Dictionary<string, string> vPostHeader = null;
        vPostHeader = new Dictionary<string, string>();

        //패킷 만들기
        GuestGetPwReq tPacket = new GuestGetPwReq();
        tPacket.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tPacket.nickName = mpNickNameText.text;
        tPacket.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tPacket.method = "guest.get.pw";
        tPacket.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string tResult = string.Empty;
        tResult = JsonUtility.ToJson(tPacket);

        vPostHeader.Add("data", tResult);
        if (Application.version == "9.02")
        {
            vPostHeader.Add("version", Application.version);
        }

        CGameClient.GetInst().post(uOriginalUrl, vPostHeader, this, OnGuestGetPwAns);
    }

    public void OnGuestGetPwAns(string tJsonString)
    {
        //Json String을 오브젝트로 파싱하기

        GuestGetPwAns tGuestGetPwAns = JsonUtility.FromJson<GuestGetPwAns>(tJsonString);

        if (tGuestGetPwAns.status == "ok")
        {
            // The returned auth replaces the stored one whenever status is "ok", even when
            // result.ok is not 1, so later requests carry the newest token.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tGuestGetPwAns.auth;
            // When result.ok is not 1, nothing else happens: no popup is shown and this panel
            // stays open.
            if (tGuestGetPwAns.result.ok == 1)
            {
                Debug.Log(tGuestGetPwAns.result.emailHint);
                // mpGameInfo must have been set through SetGameInfo before a successful reply
                // arrives, because it is dereferenced here.
                mpGameInfo.mpRestoreMold2.mpNickNameText.text = mpNickNameText.text;
                mpGameInfo.mpRestoreMold2.mpEmailText.text = tGuestGetPwAns.result.emailHint;
                mpGameInfo.mpRestoreMold2.Open();
                Close();
            }
        }
        else//에러시
        {
            CErrorMsgMold tpMold = GameObject.Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
            tpMold.SetErrorMsgGuestGetPw(tGuestGetPwAns.reason, tGuestGetPwAns.result);
        }
    }
}
