/*
 * Runs the message box with two tabs: gift rewards in mpItemPanel (type 0) and friend messages in
 * mpMessagePanel (type 1). Opening a tab clears its list, closes the other tab and posts a list
 * request; the panel itself opens only in the reply handler, after an "ok" answer. Every request
 * posts a JSON "data" field with method, player id, zone and the current auth token. Every
 * successful reply stores a new auth back into the login answer, so each call uses the token from
 * the previous reply. Cached list answers, message counts and the shared mSortType all live in
 * CGamePlayerMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMessageMold : MonoBehaviour
{
    public MainManager mpMainManager;
    public CMessageScrollbar mpMessageScrollbar;
    /// <summary>
    /// This content is rebuilt after claiming all gifts. The main manager is also reached through
    /// it in that reply.
    /// </summary>
    public CMessageContent mpMessageContent;
    /// <summary>
    /// This content is rebuilt after deleting all friend messages.
    /// </summary>
    public CMessageContent mpMessage2Content;
    public CItemPanel mpItemPanel;
    public CItemPanel mpMessagePanel;

    public CItemTab mpItemTabBtn;
    public CMessageTab mpMessageTabBtn;

    public Text mpSortBtnText;
    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }
    /// <summary>
    /// Binds both panels back to this mold and fixes their types (0 for gifts, 1 for friend
    /// messages) before Create runs on each. It then labels the sort button from the stored
    /// mSortType: 0 means most recently received, and any other value means time remaining.
    /// </summary>
    public void Create()
    {
        mpItemPanel.SetMessageMold(this);
        mpItemPanel.mType = 0;
        mpItemPanel.Create();

        mpMessagePanel.SetMessageMold(this);
        mpMessagePanel.mType = 1;
        mpMessagePanel.Create();

        if (CGamePlayerMgr.GetInst().mSortType == 0)
        {
            mpSortBtnText.text = "최근받은 순";
        }
        else
        {
            mpSortBtnText.text = "남은시간 순";
        }
    }
    public void OnClickBtn_ItemMsg()
    {
        ItemTabOpen();
    }
    public void OnClickBtn_Message()
    {
        MessageTabOpen();
    }

    public void OnClickBtn_GetAll()
    {
        SoundController.Sound.Click();

        OnGiftGetAllReq();
    }
    public void TabSound()
    {
        SoundController.Sound.TabButtonClick();
    }
    public void ItemTabOpen()
    {
        // The guard stops a click on the already open tab from clearing the list and requesting it
        // again.
        if (!mpItemPanel.gameObject.activeInHierarchy)
        {
            mpItemPanel.mpMessageContent.MessageDestroy();

            MessageTabClose();

            // The item panel is opened in OnGiftMsgListAns, not here, so on an error reply it
            // stays closed.
            OnGiftMsgListReq();

            mpItemTabBtn.SetColorOpen();
        }
    }
    public void ItemTabClose()
    {
        // Rows are destroyed before closing, so a reopened panel always starts from empty content.
        mpItemTabBtn.SetColorClose();

        mpItemPanel.mpMessageContent.MessageDestroy();
        mpItemPanel.Close();
    }
    public void MessageTabOpen()
    {
        if (!mpMessagePanel.gameObject.activeInHierarchy)
        {
            mpMessagePanel.mpMessageContent.MessageDestroy();
            ItemTabClose();
            // Like the gift tab, the friend panel opens only in OnFriendMsgListAns.
            OnFriendMsgListReq();

            mpMessageTabBtn.SetColorOpen();


        }
    }
    public void MessageTabClose()
    {
        mpMessageTabBtn.SetColorClose();

        mpMessagePanel.mpMessageContent.MessageDestroy();
        mpMessagePanel.Close();
    }
    /// <summary>
    /// Flips mSortType between 0 and 1 for whichever panel is active and relabels the button. It
    /// sets the content's mNum to 0 or to the list's last index, then clears and reopens the panel
    /// from the cached list without a new request. If neither panel is active, nothing changes.
    /// </summary>
    public void OnClickBtn_Sort()
    {
        if (mpItemPanel.gameObject.activeInHierarchy)
        {
            if (CGamePlayerMgr.GetInst().mSortType == 0)
            {
                CGamePlayerMgr.GetInst().mSortType = 1;
                mpSortBtnText.text = "남은시간 순";

                // Uses the cached gift list; with an empty list this sets mNum to -1.
                mpItemPanel.mpMessageContent.mNum = CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList.Length - 1;
            }
            else
            {
                CGamePlayerMgr.GetInst().mSortType = 0;
                mpSortBtnText.text = "최근받은 순";

                mpItemPanel.mpMessageContent.mNum = 0;
            }

            mpItemPanel.mpMessageContent.MessageDestroy();
            mpItemPanel.Open();
        }
        else if (mpMessagePanel.gameObject.activeInHierarchy)
        {
            if (CGamePlayerMgr.GetInst().mSortType == 0)
            {
                CGamePlayerMgr.GetInst().mSortType = 1;
                mpSortBtnText.text = "남은시간 순";

                mpMessagePanel.mpMessageContent.mNum = CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList.Length - 1;
            }
            else
            {
                CGamePlayerMgr.GetInst().mSortType = 0;
                mpSortBtnText.text = "최근받은 순";

                mpMessagePanel.mpMessageContent.mNum = 0;
            }

            mpMessagePanel.mpMessageContent.MessageDestroy();
            mpMessagePanel.Open();
        }

    }
    /// <summary>
    /// Claims every pending gift in one call; the reply goes to OnGiftGetAllAns.
    /// </summary>
    void OnGiftGetAllReq()
    {
        string _url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _params = null;
        _params = new Dictionary<string, string>();

        GiftGetReq request = new GiftGetReq
        {
            method = "gift.get.all",
            pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id,
            zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone,
            auth = CGamePlayerMgr.GetInst().mLoginAns.auth
        };
        string tData = string.Empty;

        tData = JsonUtility.ToJson(request);

        _params.Add("data", tData);
        // The version field is added only when the running app version equals this literal.
        if (Application.version == "9.02")
        {
            _params.Add("version", Application.version);
        }

        CGameClient.GetInst().post(_url, _params, this, OnGiftGetAllAns);
    }
    /// <summary>
    /// On "ok", only the parts flagged with 1 in the reply are copied into the login state, each
    /// followed by a refresh of the screen that shows it. The gift list is replaced on every "ok"
    /// reply and rebuilt from mNum 0. Otherwise an error dialog is instantiated with the reason and
    /// result.
    /// </summary>
    void OnGiftGetAllAns(string tJsonString)
    {
        GiftGetAns _ans = JsonUtility.FromJson<GiftGetAns>(tJsonString);

        if (_ans.status == "ok")
        {
            // The new token must replace the old one before any later request is built.
            CGamePlayerMgr.GetInst().mLoginAns.auth = _ans.auth;

            CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt = _ans.result.info.gift_msg_cnt;

            CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList = _ans.result.receiveBonusList;

            // A character reward also copies the skill data and rebuilds both the character items
            // and the skill panel.
            if (_ans.result.isCharacter == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.characterList = _ans.result.characterList;
                CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();
                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.mpCharacterMold.CharItemRefresh();

                CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = _ans.result.info.skill;
                CGamePlayerMgr.GetInst().CreateSkillDIC();
                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.mpCharacterMold.mpSkillPanel.Create();

            }

            if (_ans.result.isCoupon == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = _ans.result.info.mainCoupon;

                mpMainManager.mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
            }

            // HP, coin and cash point are copied per flag, but the money display is refreshed once
            // if any of them changed.
            if (_ans.result.isHp == 1 || _ans.result.isCoin == 1 || _ans.result.isCashPoint == 1)
            {
                if (_ans.result.isHp == 1)
                {
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = _ans.result.info.hp;
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = _ans.result.info.hpRefillTimeLeft;
                }
                if (_ans.result.isCoin == 1)
                {
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = _ans.result.info.coin;
                }
                if (_ans.result.isCashPoint == 1)
                {
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = _ans.result.info.cashPoint;
                }

                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.setMoney();
            }

            if (_ans.result.isSkill == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = _ans.result.info.skill;

                CGamePlayerMgr.GetInst().CreateSkillDIC();
                mpMessageContent.mpItemPanel.mpMessageMold.mpMainManager.mpCharacterMold.mpSkillPanel.Create();

            }

            // The rebuild starts at index 0 with type 0, the gift row type.
            mpMessageContent.mNum = 0;
            mpMessageContent.mType = 0;
            mpMessageContent.MessageDestroy();
            mpMessageContent.StartTest();
        }
        else
        {
            CErrorMsgMold tpErrorMsgObject = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            tpErrorMsgObject.SetErrorMsgGiftALL(_ans.reason, _ans.result);
        }
    }
    public void OnClickBtn_DelAll()
    {
        SoundController.Sound.Click();

        OnFriendMsgDelAllReq();
    }
    /// <summary>
    /// Deletes all friend messages in one call; the reply goes to OnFriendMsgDelAllAns.
    /// </summary>
    void OnFriendMsgDelAllReq()
    {
        string _url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _params = null;
        _params = new Dictionary<string, string>();

        FriendMsgDelReq request = new FriendMsgDelReq
        {
            method = "friend.msg.del.all",
            pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id,
            zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone,
            auth = CGamePlayerMgr.GetInst().mLoginAns.auth
        };
        string tData = string.Empty;

        tData = JsonUtility.ToJson(request);

        _params.Add("data", tData);
        if (Application.version == "9.02")
        {
            _params.Add("version", Application.version);
        }

        CGameClient.GetInst().post(_url, _params, this, OnFriendMsgDelAllAns);
    }
    /// <summary>
    /// On "ok", replaces the cached friend message list and count and rebuilds the friend content
    /// from index 0 with type 1. Otherwise it shows the error dialog.
    /// </summary>
    void OnFriendMsgDelAllAns(string tJsonString)
    {
        FriendMsgDelAns _ans = JsonUtility.FromJson<FriendMsgDelAns>(tJsonString);

        if (_ans.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = _ans.auth;

            CGamePlayerMgr.GetInst().mFriendMsgListAns.result.info.msgCnt = _ans.result.info.msgCnt;

            CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList = _ans.result.msgList;

            mpMessage2Content.mNum = 0;

            mpMessage2Content.mType = 1;
            mpMessage2Content.MessageDestroy();
            mpMessage2Content.StartTest();

        }
        else
        {
            CErrorMsgMold tpErrorMsgObject = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            tpErrorMsgObject.SetErrorMsgOnFriend(_ans.reason, _ans.result);
        }
    }

    void OnGiftMsgListReq()
    {
        string _url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _params = null;
        _params = new Dictionary<string, string>();

        GiftMsgListReq request = new GiftMsgListReq
        {
            method = "gift.msg.list",
            pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id,
            zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone,
            auth = CGamePlayerMgr.GetInst().mLoginAns.auth
        };
        string tData = string.Empty;

        tData = JsonUtility.ToJson(request);

        _params.Add("data", tData);
        if (Application.version == "9.02")
        {
            _params.Add("version", Application.version);
        }

        CGameClient.GetInst().post(_url, _params, this, OnGiftMsgListAns);
    }
    void OnGiftMsgListAns(string tJsonString)
    {
        // The reply is cached in CGamePlayerMgr before its status is checked, so an error reply
        // also replaces the cached gift list answer.
        CGamePlayerMgr.GetInst().mGiftMsgListAns = JsonUtility.FromJson<GiftMsgListAns>(tJsonString);

        if (CGamePlayerMgr.GetInst().mGiftMsgListAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = CGamePlayerMgr.GetInst().mGiftMsgListAns.auth;
            //쪽지수 Gift
            CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt = CGamePlayerMgr.GetInst().mGiftMsgListAns.result.info.gift_msg_cnt;

            // The main message button badge reflects both counts, while the friend tab badge
            // reflects only msgCnt. For example, gift_msg_cnt 3 and msgCnt 0 lights the main badge
            // but clears the tab badge.
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt + CGamePlayerMgr.GetInst().mLoginAns.result.info.msgCnt > 0)
            {
                mpMainManager.mpMessageBtn.NewPanelOpen();
            }
            else
            {
                mpMainManager.mpMessageBtn.NewPanelClose();
            }
            //new 표시
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.msgCnt > 0)
            {
                mpMessageTabBtn.NewPanelOpen();
            }
            else
            {
                mpMessageTabBtn.NewPanelClose();
            }

            // mNum starts at the first entry for sort type 0 and at the last entry otherwise,
            // matching OnClickBtn_Sort. An empty list gives -1 here.
            if (CGamePlayerMgr.GetInst().mSortType == 0)
            {
                mpItemPanel.mpMessageContent.mNum = 0;
            }
            else
            {
                mpItemPanel.mpMessageContent.mNum = CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList.Length - 1;
            }

            mpItemPanel.Open();

        }
        else
        {
            CErrorMsgMold tpErrorMsgObject = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            tpErrorMsgObject.SetErrorMsgGiftMsgList(CGamePlayerMgr.GetInst().mGiftMsgListAns.reason, CGamePlayerMgr.GetInst().mGiftMsgListAns.result);
        }
    }

    void OnFriendMsgListReq()
    {
        string _url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> _params = null;
        _params = new Dictionary<string, string>();

        FriendMsgListReq request = new FriendMsgListReq
        {
            method = "friend.msg.list",
            pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id,
            zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone,
            auth = CGamePlayerMgr.GetInst().mLoginAns.auth
        };
        string tData = string.Empty;

        tData = JsonUtility.ToJson(request);

        _params.Add("data", tData);
        if (Application.version == "9.02")
        {
            _params.Add("version", Application.version);
        }

        CGameClient.GetInst().post(_url, _params, this, OnFriendMsgListAns);
    }
    void OnFriendMsgListAns(string tJsonString)
    {
        // Same flow as OnGiftMsgListAns but for friend messages: it caches the reply before
        // checking status, updates msgCnt and both badges, sets the start index and opens the
        // friend panel.
        CGamePlayerMgr.GetInst().mFriendMsgListAns = JsonUtility.FromJson<FriendMsgListAns>(tJsonString);

        if (CGamePlayerMgr.GetInst().mFriendMsgListAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = CGamePlayerMgr.GetInst().mFriendMsgListAns.auth;
            //쪽지수 Friend
            CGamePlayerMgr.GetInst().mLoginAns.result.info.msgCnt = CGamePlayerMgr.GetInst().mFriendMsgListAns.result.info.msgCnt;

            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.gift_msg_cnt + CGamePlayerMgr.GetInst().mLoginAns.result.info.msgCnt > 0)
            {
                mpMainManager.mpMessageBtn.NewPanelOpen();
            }
            else
            {
                mpMainManager.mpMessageBtn.NewPanelClose();
            }
            //new 표시
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.msgCnt > 0)
            {
                mpMessageTabBtn.NewPanelOpen();
            }
            else
            {
                mpMessageTabBtn.NewPanelClose();
            }

            if (CGamePlayerMgr.GetInst().mSortType == 0)
            {
                mpMessagePanel.mpMessageContent.mNum = 0;
            }
            else
            {
                mpMessagePanel.mpMessageContent.mNum = CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList.Length - 1;
            }

            mpMessagePanel.Open();

        }
        else
        {
            CErrorMsgMold tpErrorMsgObject = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            tpErrorMsgObject.SetErrorMsgFriendMsgList(CGamePlayerMgr.GetInst().mFriendMsgListAns.reason, CGamePlayerMgr.GetInst().mFriendMsgListAns.result);
        }
    }
}
