/*
 * Collects the player's phone and email for an event, with a consent toggle, and posts them in an
 * event.set request. SetData fills the fields from the stored event data and SetData_map from the
 * login info; each locks and grays the inputs when data already exists and unlocks them otherwise.
 * ChkToggle and ChkEventToggle both require the toggle to be on: the first opens a confirmation
 * panel, the second sends the request directly. The two request and reply pairs differ only in
 * what happens after a successful reply.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections.Generic;
using System;

public class CEventData : MonoBehaviour
{
    public CDataChkPanel mpDataChkPanel;

    public Text mpName;
    public Text mpPhone;
    public Text mpEmail;

    public InputField inputPhone;
    public InputField inputEmail;

    public Toggle mpToggle;

    public Button checkButton;

    /// <summary>
    /// Gray text marks the fields as locked; SetWhite restores the editable look.
    /// </summary>
    private void SetGray()
    {
        mpName.color = Color.gray;
        mpPhone.color = Color.gray;
        mpEmail.color = Color.gray;
    }

    private void SetWhite()
    {
        mpName.color = Color.white;
        mpPhone.color = Color.white;
        mpEmail.color = Color.white;
    }

    public void SetData()
    {
        mpName.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName;

        // A no_data value other than 1 means data is already stored: it is shown, the consent
        // toggle is forced on, and every input and the toggle are locked.
        if (CGamePlayerMgr.GetInst().mEventDataAns.result.no_data != 1)
        {
            // Text is written through the parent InputField of each display text, so the field's
            // content changes and not just the label.
            mpPhone.GetComponentInParent<InputField>().text = CGamePlayerMgr.GetInst().mEventDataAns.result.phone;
            mpEmail.GetComponentInParent<InputField>().text = CGamePlayerMgr.GetInst().mEventDataAns.result.email;
            mpToggle.isOn = true;
            inputPhone.readOnly = true;
            inputEmail.readOnly = true;
            inputPhone.interactable = false;
            inputEmail.interactable = false;
            mpToggle.interactable = false;
            SetGray();
        }
        else
        {
            // When no data is stored, the toggle keeps its current state and every input becomes
            // editable.
            mpToggle.interactable = true;
            inputPhone.readOnly = false;
            inputEmail.readOnly = false;
            inputPhone.interactable = true;
            inputEmail.interactable = true;
            SetWhite();
        }
    }

    public void SetData_map()
    {
        mpName.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName;
        inputPhone.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.phone;
        inputEmail.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.email;
        // The branch depends on mpPhone's current text, not on the phone value just written to
        // inputPhone.
        if (mpPhone.text != string.Empty)
        {
            inputPhone.readOnly = true;
            inputEmail.readOnly = true;
            inputPhone.interactable = false;
            inputEmail.interactable = false;
            SetGray();
        }
        else
        {
            inputPhone.readOnly = false;
            inputEmail.readOnly = false;
            inputPhone.interactable = true;
            inputEmail.interactable = true;
            SetWhite();
        }

    }


    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnClickBtn_EventData()
    {
        OnEventDataSetReq();
    }

    public void ChkToggle()
    {
        // With consent given the confirmation panel opens; without it an error message prefab is
        // created instead and nothing is sent.
        if (mpToggle.isOn.Equals(true))
        {
            mpDataChkPanel.Open();
        }
        else
        {
            CErrorMsgMold tpFriendsErrorMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpFriendsErrorMold.SetErrorMsg("동의를 해주세요.");
        }
    }
    public void ChkEventToggle()
    {
        // Same consent check, but a yes sends the request at once without the confirmation panel.
        if (mpToggle.isOn.Equals(true))
        {
            OnEventDataSetReq2();
        }
        else
        {
            CErrorMsgMold tpFriendsErrorMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpFriendsErrorMold.SetErrorMsg("동의를 해주세요.");
        }
    }

    public void OnEventDataSetReq()
    {
        SoundController.Sound.Click();

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> postHeader = null;
        postHeader = new Dictionary<string, string>();
        EventDataSetReq data = new EventDataSetReq();

        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.set";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        // Phone and email are read from the display texts, not from the input fields' own text.
        data.phone = mpPhone.text;
        data.email = mpEmail.text;

        string str = string.Empty;
        str = JsonUtility.ToJson(data);
        postHeader.Add("data", str);
        //버젼 체크를 위하여
        if (Application.version == "9.02")
        {
            postHeader.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, postHeader, this, OnEventDataSetAns);
    }

    public void OnEventDataSetAns(string tJsonString)
    {
        EventDataSetAns eventDataSetAns = JsonUtility.FromJson<EventDataSetAns>(tJsonString);

        if (eventDataSetAns.status == "ok")
        {
            // The returned auth replaces the stored one before the result is checked.
            CGamePlayerMgr.GetInst().mLoginAns.auth = eventDataSetAns.auth;

            // Only a result of 1 clears the main display list and closes; any other ok reply
            // leaves the panel open.
            if (eventDataSetAns.result.ok == 1)
            {
                MainManager.main.mpDisPlayMold.ListClear();
                Close();
            }
        }
        else
        {
            // A failed status shows the server's reason together with its result.
            CErrorMsgMold tpDataChkErrorMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpDataChkErrorMold.SetErrorMsgEventSet(eventDataSetAns.reason, eventDataSetAns.result);
        }
    }

    /// <summary>
    /// Builds the same request as OnEventDataSetReq; only the reply callback differs.
    /// </summary>
    public void OnEventDataSetReq2()
    {
        SoundController.Sound.Click();

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> postHeader = null;
        postHeader = new Dictionary<string, string>();
        EventDataSetReq data = new EventDataSetReq();

        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.set";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        data.phone = mpPhone.text;
        data.email = mpEmail.text;

        string str = string.Empty;
        str = JsonUtility.ToJson(data);
        postHeader.Add("data", str);
        //버젼 체크를 위하여
        if (Application.version == "9.02")
        {
            postHeader.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, postHeader, this, OnEventDataSetAns2);
    }

    public void OnEventDataSetAns2(string tJsonString)
    {
        EventDataSetAns eventDataSetAns = JsonUtility.FromJson<EventDataSetAns>(tJsonString);

        if (eventDataSetAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = eventDataSetAns.auth;

            // Success here only closes the panel, without clearing the display list.
            if (eventDataSetAns.result.ok == 1)
            {
                Close();
            }
        }
        else
        {
            CErrorMsgMold tpDataChkErrorMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpDataChkErrorMold.SetErrorMsgEventSet(eventDataSetAns.reason, eventDataSetAns.result);
        }
    }

    public void ShowDetail()
    {
        // Opens the terms URL held by the game client.
        Application.OpenURL(CGameClient.GetInst().mUrlTermsPersonal);
    }
}
