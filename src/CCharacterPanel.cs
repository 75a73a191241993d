/*
 * Builds and updates the detail view of one character. Create redraws it for the selected
 * character: it resets collection slots and the set count, reapplies the character's collections,
 * then sets portrait, exp bar and description. It also sets the equip button and, while
 * "tuto_dralelor" is 0, shows the collection tutorial. OnClickBtn_Equip posts a "character.set2"
 * request for mCharId. Its answer stores the new selection and refreshes the button, list markers
 * and main character. BtnChange decides whether the exp bar and equip button show, then updates
 * the price tag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CCharacterPanel : MonoBehaviour
{
    public CEquipFrame mpEquipFrame;
    public CDescPanel mpDescPanel;
    public GameObject mpBtn;
    public CCharacterMold mpCharacterMold;
    public CCharBuy mpCharBuy;
    public CCharHave mpCharHave;
    public CMainCharacterMold mpMainCharMold;
    public GameObject mpCharCollectTutorialPanel;

    /// <summary>
    /// Id currently displayed, written by BtnChange and sent by the equip request.
    /// </summary>
    public int mCharId;

    public void Create()
    {
        // 캐릭터의 장비 착용상황을 슬롯과 캐릭터 Id 비교 판단
        mpCharacterMold.SetSlotAllOff();
        mpCharacterMold.NewClear();
        // Zeroed before the loop because SetSlotSwitch increments it per matching collection.
        mpCharacterMold.pCharColSetNum = 0;
        // Set before the loop, which passes it to SetSlotSwitch as the character id.
        mpCharacterMold.mpCCharCollectItemSetEffect.pCharId = CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId;

        for (int i = 0; i <CGamePlayerMgr.GetInst().mLoginAns.result.info.collect.Length; i++)
        {
            if (CGamePlayerMgr.GetInst().mDICCollects.ContainsKey(CGamePlayerMgr.GetInst().mLoginAns.result.info.collect[i])
                && CGamePlayerMgr.GetInst().mDICCollects[CGamePlayerMgr.GetInst().mLoginAns.result.info.collect[i]].characterId == CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId)
            {
                mpCharacterMold.SetSlotSwitch(CGamePlayerMgr.GetInst().mDICCollects[CGamePlayerMgr.GetInst().mLoginAns.result.info.collect[i]].slot,
                    mpCharacterMold.mpCCharCollectItemSetEffect.pCharId);
            }
        }
        
        
        // Looked up only after the collection loop; SetSlotSwitch does not touch them.
        mpEquipFrame = gameObject.GetComponentInChildren<CEquipFrame>();
        mpDescPanel = gameObject.GetComponentInChildren<CDescPanel>();
        //3번째 컬렉션이 열리는 캐릭터 체크후 초기화
        if (CGamePlayerMgr.GetInst().mDICCharInfo[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].slotCnt > 3)
        {
            // Characters with more than 3 slots get the extended portrait variant.
            mpEquipFrame.SetCharImg(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId, true);
        }
        else
        {
            mpEquipFrame.SetCharImg(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
        }
        

        // The selected character must be in mDICPlayerChars or this lookup throws.
        mpEquipFrame.mpExpBar.SetExpBar(CGamePlayerMgr.GetInst().mDICPlayerChars[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].exp,
            CGamePlayerMgr.GetInst().mDICPlayerChars[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].nextLevelExp,
            CGamePlayerMgr.GetInst().mDICPlayerChars[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].level);

        mpDescPanel.SetDesc(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
        mpCharBuy.SetCharacterPanel(this);
        
        // Sets mCharId to the selected id, which hides the equip button.
        BtnChange(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
        // The collection tutorial opens on every Create while "tuto_dralelor" is 0. This method never
        // sets that key.
        if (PlayerPrefs.GetInt("tuto_dralelor", 0) == 0)
        {
            mpCharCollectTutorialPanel.SetActive(true);
        }
    }
    
    public void SetCharacterMold(CCharacterMold tpCharacterMold)
    {
        mpCharacterMold = tpCharacterMold;
    }

    public void OnClickBtn_Equip()
    {   
        // The sound plays on click, before the server answers.
        SoundController.Sound.Char_Skill_Equiped();
        string tpUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> tpParams = null;
        tpParams = new Dictionary<string, string>();
        
        CharacterSet2Req tpCharacterSet2Req = new CharacterSet2Req();
        tpCharacterSet2Req.method = "character.set2";
        tpCharacterSet2Req.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tpCharacterSet2Req.id = mCharId;
        tpCharacterSet2Req.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tpCharacterSet2Req.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string tpCharacterSet2ReqString = string.Empty;
        tpCharacterSet2ReqString = JsonUtility.ToJson(tpCharacterSet2Req);
        tpParams.Add("data", tpCharacterSet2ReqString);
        if (Application.version == "9.02")
        {
            tpParams.Add("version", Application.version);
        }

        // Posted as JSON under "data", with OnCharacterSet2Ans as callback.
        CGameClient.GetInst().post(tpUrl, tpParams, this, OnCharacterSet2Ans);
    }

    public void OnCharacterSet2Ans(string tJsonString)
    {
        CharacterSet2Ans tpCharacterSet2Ans = JsonUtility.FromJson< CharacterSet2Ans>(tJsonString);

        if (tpCharacterSet2Ans.status == "ok")
        {

            // The reply's auth replaces the cached one for later requests.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tpCharacterSet2Ans.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId = tpCharacterSet2Ans.result.info.selectedCharacterId;
            BtnChange(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
            // Moves the mount marker to the newly selected character.
            mpCharacterMold.CharItemRefresh();
            
            mpCharacterMold.mpMainManager.mpMainCharacterMold.mpMainCharacterPanel.StartCharLoading ();
        }
        else
        {
            // On failure only the reason is logged; the display stays as it was.
            Debug.Log(tpCharacterSet2Ans.reason);
        }
    }

    // 버튼 Change
    public void BtnChange(int tCharId)
    {
        mCharId = tCharId;
        // Selected: exp bar shown, no button. Owned but not selected: exp bar and equip button.
        // Not owned: neither. The price tag is updated in every case.
        if (tCharId == CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId)
        {
            mpEquipFrame.mpExpBar.Open();

            mpBtn.SetActive(false);
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(tCharId))
            {
                mpEquipFrame.mpExpBar.Open();
                mpBtn.SetActive(true);
            }
            else
            {
                mpEquipFrame.mpExpBar.Close();
                mpBtn.SetActive(false);
            }
            
        }
        mpCharBuy.SetPrice(mCharId);
    }
}
