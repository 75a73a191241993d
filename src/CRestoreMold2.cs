/*
 * Second step of guest account recovery. It sends the nickname shown on the panel and the typed
 * password as a "guest.restore" request, built from the CGamePlayerMgr session and posted as JSON
 * under "data". On an "ok" reply the stored auth is replaced. If result.ok is also 1, the player
 * manager gets mIsIDchange set, the music stops and the "Splash" scene is loaded. Any other status
 * logs the reason and spawns an error popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// 게스트 로그인V2 - 복구
public class CRestoreMold2 : CMold
{
    public Text
        mpNickNameText,
        mpEmailText;

    public InputField
        mpPw;

    public CGameInfo
        mpGameInfo;

    public void OnClickBtn_Ok()
    {
        OnGuestRestoreReq();
    }

    public void OnClickBtn_Cancel()
    {
        Close();
    }

    public void SetGameInfo(CGameInfo tpGameInfo)
    {
        mpGameInfo = tpGameInfo;
    }

    public void OnGuestRestoreReq()
    {
        string uOriginalUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //Http 통신
        Dictionary<string, string> vPostHeader = null;
        vPostHeader = new Dictionary<string, string>();

        //패킷 만들기
        GuestRestoreReq tPacket = new GuestRestoreReq();
        tPacket.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        // The nickname comes from the read-only Text that the first restore panel fills in, not
        // from anything typed here.
        tPacket.nickName = mpNickNameText.text;
        tPacket.pw = mpPw.text;
        tPacket.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tPacket.method = "guest.restore";
        tPacket.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string tResult = string.Empty;
        tResult = JsonUtility.ToJson(tPacket);

        vPostHeader.Add("data", tResult);
        if (Application.version == "9.02")
        {
            vPostHeader.Add("version", Application.version);
        }

        CGameClient.GetInst().post(uOriginalUrl, vPostHeader, this, OnGuestRestoreAns);
    }

    public void OnGuestRestoreAns(string tJsonString)
    {
        //Json String을 오브젝트로 파싱하기

        GuestRestoreAns tGuestRestoreAns = JsonUtility.FromJson<GuestRestoreAns>(tJsonString);

        if (tGuestRestoreAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tGuestRestoreAns.auth;

            // When result.ok is not 1, only the auth is updated and the panel stays open with no
            // message.
            if (tGuestRestoreAns.result.ok == 1)
            {
                CGamePlayerMgr.GetInst().mIsIDchange = true;
                MusicController.Music.MusicStop();
                SceneManager.LoadScene("Splash");
            }
        }
        else//에러시
        {
            Debug.Log(tGuestRestoreAns.reason);
            CErrorMsgMold tpMold = GameObject.Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
            tpMold.SetErrorMsgGuestRestore(tGuestRestoreAns.reason, tGuestRestoreAns.result);
        }
    }
}
