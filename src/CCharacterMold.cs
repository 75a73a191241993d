/*
 * Controls the character screen. Create wires each list item with id 1002 + position, or 0 past
 * the character table, then indexes the items by id in mpDICCharItem. It also connects the panel,
 * skill panel and both buy molds, and refreshes the list. CharBuy posts a "character.buy2"
 * request, and its answer updates cached login data, the owned-character and skill dictionaries,
 * currency and the list. SetSlotSwitch, SetSlotAllOff and NewClear drive the four collection slots
 * and the set count pCharColSetNum; CCharItem and CCharacterPanel reset that count before
 * reapplying slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CCharacterMold : MonoBehaviour
{
    public CCharItem[] mpCharItem;
    public Button mpCloseBtn;
    public MainManager mpMainManager;
    /// <summary>
    /// Keyed by item id; several empty slots all use key 0, so the indexer assignment keeps only
    /// the last of them.
    /// </summary>
    public Dictionary<int, CCharItem> mpDICCharItem;
    public CCharacterPanel mpCharacterPanel;
    public CSkillPanel mpSkillPanel;
    public CSkillBuyMold mpSkillBuyMold;
    public CSkillTutorial mpSkillTutorial;
    public GameObject mpSkillEquipEventPanel;
    public CCharBuyMold mpCharBuyMold;
    public GameObject mpCharItemSetEffectPanel;
    /// <summary>
    /// Loop bound in CharItemRefresh; mpCharItem needs at least this many entries or that loop
    /// throws.
    /// </summary>
    private const int mCharCnt = 9;
    /// <summary>
    /// Remembers the id from CharBuy for the answer callback; a second CharBuy before the answer
    /// overwrites it.
    /// </summary>
    private int mCharNum;

    // 컬렉션 아이템 SetEffect
    public CCharCollectItemSlot[] mpCharCollectItems;
    public CCharCollectItemSetEffect mpCCharCollectItemSetEffect;
    /// <summary>
    /// Number of collection slots turned on by SetSlotSwitch; callers zero it first, and the
    /// set-effect panel receives it on open.
    /// </summary>
    public int pCharColSetNum;

    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }

    public void Create()
    {
        mpDICCharItem = new Dictionary<int, CCharItem>();

        for (int i = 0; i < mpCharItem.Length; i++)
        {
            // 캐릭터의 갯수만큼 돌림
            mpCharItem[i].SetCharacterMold(this);
            mpCharItem[i].Create();

            // E.g. with 5 table entries, positions 0 to 4 get ids 1002 to 1006 and the rest get 0.
            if (i < CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_character.Length)
            {
                mpCharItem[i].SetCharIndex(1002 + i);
                mpCharItem[i].SetCharInfo();
            }
            else
            {
                mpCharItem[i].SetCharIndex(0);
                mpCharItem[i].SetCharInfo();
            }
            
            mpDICCharItem[mpCharItem[i].mCharIndex] = mpCharItem[i];
        }

        // Each child receives this mold before its own Create runs, since those Create calls use
        // it.
        mpCharacterPanel = GetComponentInChildren<CCharacterPanel>();
        
        mpCharacterPanel.SetCharacterMold(this);
        mpSkillPanel.SetCharacterMold(this);
        mpSkillBuyMold.SetCharacterMold(this);
        mpCharBuyMold.SetCharacterMold(this);
        
        mpCharacterPanel.Create();
        mpSkillPanel.Create();

        mpSkillBuyMold.Create();
        
        // 프레임 상세에서 반쯤 열린상태에서 강제종료후, 재입장시 질드상세패널이 보이지 않은 상태로 고정되는 문제가 발생함.
        mpSkillBuyMold.Close_NoSound();

        CharItemRefresh();
    }

    /// <summary>
    /// Saves the UI state via UIBackUP, opens, then slides to x 0 over 0.4 seconds.
    /// </summary>
    public void OpenMove()
    {
        mpMainManager.UIBackUP();
        
        Open();

        iTween.MoveTo(gameObject, iTween.Hash(
            "x", 0,
            "time", 0.4f
            ));
    }

    public void CloseMove()
    {
        SoundController.Sound.Click();
        // Slides out to x 7.2 and calls Close by name when the tween completes; UIBackOff runs at
        // once, not after the slide.
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", 7.2,
            "time", 0.4f,
            "oncomplete", "Close"
            ));
        
        mpMainManager.UIBackOff();
    }


    public void Open()
    {
        // The detail panel is rebuilt for the selected character on each open.
        InitSelectChar();
        mpMainManager.OptionClose();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        // Cancels any skill panel action before the screen hides.
        mpSkillPanel.OnClickBtn_CancelBtn();
        gameObject.SetActive(false);
    }

    public void InitSelectChar()
    {
        mpCharacterPanel.Create();
        for (int i = 0; i < mpCharItem.Length; i++)
        {
            mpCharItem[i].SetNew(false);
            // Every New badge is cleared, then set only on the item whose id matches the stored
            // "getcollect_charid".
            if (mpCharItem[i].mCharIndex == PlayerPrefs.GetInt("getcollect_charid", 0))
            {
                mpCharItem[i].SetNew(true);
            } 
            mpCharItem[i].mpSelectPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the purchase request from the cached player id, zone and auth, and posts it as JSON
    /// under "data" with OnCharacterBuy2Ans as callback.
    /// </summary>
    public void CharBuy(int tCharNum)
    {
        mCharNum = tCharNum;

        string tpUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> tpParams = null;
        tpParams = new Dictionary<string, string>();


        CharacterBuy2Req tpCharacterBuy2Req = new CharacterBuy2Req();
        tpCharacterBuy2Req.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tpCharacterBuy2Req.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tpCharacterBuy2Req.id = tCharNum;
        tpCharacterBuy2Req.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tpCharacterBuy2Req.method = "character.buy2";

        string tpCharacterBuy2ReqString = string.Empty;
        tpCharacterBuy2ReqString = JsonUtility.ToJson(tpCharacterBuy2Req);
        tpParams.Add("data", tpCharacterBuy2ReqString);
        // The version field is added only when the app version equals this exact string.
        if (Application.version == "9.02")
        {
            tpParams.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tpUrl, tpParams, this, OnCharacterBuy2Ans);
    }

    // CharacterBuy2
    private void OnCharacterBuy2Ans(string tJsonString)
    {
        CharacterBuy2Ans tpCharacterBuy2Ans = JsonUtility.FromJson<CharacterBuy2Ans>(tJsonString);

        if (tpCharacterBuy2Ans.status == "ok")
        {
            // The reply's auth replaces the cached one, which every later request sends.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tpCharacterBuy2Ans.auth;

            CGamePlayerMgr.GetInst().mLoginAns.result.characterList = tpCharacterBuy2Ans.result.characterList;

            // Only one currency is copied back: cashPoint when isCashPoint is 1, otherwise coin
            // when isCoin is 1.
            if (tpCharacterBuy2Ans.result.isCashPoint == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = tpCharacterBuy2Ans.result.info.cashPoint;
            }
            else if (tpCharacterBuy2Ans.result.isCoin == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = tpCharacterBuy2Ans.result.info.coin;
            }
            // Rebuilds mDICPlayerChars from the new characterList; the exp bar lookup below
            // depends on it.
            CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();

            // The equip button is redrawn only when the bought character is the one on display.
            if (tpCharacterBuy2Ans.result.characterInfo.kindId == mpCharacterPanel.mpEquipFrame.mCharId)
            {
                mpCharacterPanel.BtnChange(tpCharacterBuy2Ans.result.characterInfo.kindId);
            }

            mpMainManager.setMoney();

            CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = tpCharacterBuy2Ans.result.info.skill;
            CGamePlayerMgr.GetInst().CreateSkillDIC();
            mpSkillPanel.Create();
            // Both lookups need the bought id to be a key in mpDICCharItem and in the rebuilt
            // mDICPlayerChars.
            mpDICCharItem[mCharNum].mpSelectPanel.SetActive(true);
            mpCharacterPanel.mpEquipFrame.mpExpBar.SetExpBar(CGamePlayerMgr.GetInst().mDICPlayerChars[mCharNum].exp,
                    CGamePlayerMgr.GetInst().mDICPlayerChars[mCharNum].nextLevelExp,
                    CGamePlayerMgr.GetInst().mDICPlayerChars[mCharNum].level);
            
            SA.Analytics.Google.Manager.Client.SendEventHit("ItemShop", "Buy Character", mCharNum.ToString(), 1, false);
        }
        else
        {
            // On failure an error dialog shows the server reason.
            CErrorMsgMold tpErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMsgMold.SetErrorMsgCharBuy2(tpCharacterBuy2Ans.reason, tpCharacterBuy2Ans.result);
        }

        // Runs after both success and failure, so the list always reflects the cached data.
        CharItemRefresh();
    }

    public void CharItemRefresh ()
    {
        // 해금체크
        for (int i = 0; i < mCharCnt; i++)
        {
            // Positions within the table hide their "preparing" cover and close their mount
            // marker; the rest show the cover.
            if (i < CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_character.Length)
            {
                mpCharItem[i].mpPreparing.SetActive(false);
                mpCharItem[i].mpCharMount.Close();
            }
            else
            {
                mpCharItem[i].mpPreparing.SetActive(true);
            }
        }

        // 보유체크
        for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.characterList.Length; i++)
        {
            // 장착중체크
            mpDICCharItem[CGamePlayerMgr.GetInst().mLoginAns.result.characterList[i].kindId].CharRefresh();
        }
    }
    
    // 캐릭터석서 세트이펙트창을 열고닫기

    public void OnClick_mpCharItemSetEffectPanelClose ()
    {
        mpCharItemSetEffectPanel.SetActive(false);
    }

    public void OnClick_mpCharItemSetEffectPanelOpen ()
    {
        // The current set count is handed over before the effect panel builds itself.
        mpCCharCollectItemSetEffect.gameObject.SetActive(true);
        mpCCharCollectItemSetEffect.mpTextEffectIndex = pCharColSetNum;
        mpCCharCollectItemSetEffect.Create();
    }

    public void NewClear ()
    {
        // Needs at least four collection slots; only their New badges are cleared.
        mpCharCollectItems[0].SetNew ( false );
        mpCharCollectItems[1].SetNew ( false );
        mpCharCollectItems[2].SetNew ( false );
        mpCharCollectItems[3].SetNew ( false );
    }
    
    // 사용중인 slot 번호에 따라 mcharcollect 상에 스위치 넘겨주기
    public void SetSlotSwitch(int n, int charid)
    {
        mpCharCollectItems[0].SetNew ( false );
        mpCharCollectItems[1].SetNew ( false );
        mpCharCollectItems[2].SetNew ( false );
        mpCharCollectItems[3].SetNew ( false );
        // These keys record the last collection gain; all default to 0.
        int NewIntType = PlayerPrefs.GetInt("getcollect_type", 0);
        int NewIntSlot = PlayerPrefs.GetInt("getcollect_slot", 0);
        int NewIntCharId =  PlayerPrefs.GetInt("getcollect_charid", 0);
        
        // n is a 1-based slot; 0 only clears badges. E.g. n 2 sets mpSet[1] to 1, marks item 1
        // collected and adds 1 to the count.
        if (n != 0)
        {
            pCharColSetNum++;
            mpCCharCollectItemSetEffect.mpSet[n - 1] = 1;
            mpCharCollectItems[n - 1].SetItemCollect(true, charid);
            
            // Shows the New badge once: on a match of type 1, a nonzero slot and this character,
            // then all three keys reset to 0.
            if (NewIntType == 1 && NewIntSlot != 0 && NewIntCharId == charid)
            {
                mpCharCollectItems[NewIntSlot - 1].SetNew(true);
                PlayerPrefs.SetInt("getcollect_type", 0);
                PlayerPrefs.SetInt("getcollect_slot", 0);
                PlayerPrefs.SetInt("getcollect_charid", 0);
            }
        }
    }

    public void SetSlotAllOff()
    {
        // Unmarks slots 0 to 3 with character 0.
        for (int i = 0; i < 4; i++)
        {
            mpCharCollectItems[i].SetItemCollect(false, 0);
        }
    }
}
