/*
 * Drives one slot in the character list. Create must run first so mpCharMount exists; SetCharIndex
 * sets the id and New badge, and SetCharInfo and CharRefresh hide the lock once the id is owned
 * and show the mount marker only on the selected character. A select click rebuilds the detail
 * view for this id: collection slots and set count are reset and reapplied, then portrait, exp
 * bar, description, equip button, price tag and the list highlight are updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCharItem : MonoBehaviour {
    /// <summary>
    /// Character id of this slot; CCharacterMold assigns 1002 + position, or 0 for an empty slot.
    /// </summary>
    public int mCharIndex;
    private int mIsBuy = 0;
    private int mIsMount = 0;
    public CCharMount mpCharMount;
    public CCharacterMold mpCharacterMold;
    public Text mpNameText;
    public GameObject mpPreparing;//구현중
    public GameObject mpSelectPanel;//그림자
    public GameObject mpChar_Lock;
    public GameObject mpNewPanel;

    public void Create()
    {
        // Must run before CharRefresh, which calls Open or Close on this reference.
        mpCharMount = gameObject.GetComponentInChildren<CCharMount>();
    }

    public void SetNew(bool b)
    {
        mpNewPanel.SetActive(b);
    }
    
    public void SetCharIndex(int tCharIndex)
    {
        // The badge is hidden first and shown only when the stored "getcollect_charid" equals this
        // slot's id.
        mpNewPanel.SetActive(false);
        
        mCharIndex = tCharIndex;

        if (PlayerPrefs.GetInt("getcollect_charid", 0) == mCharIndex)
        {
            mpNewPanel.SetActive(true);
        } 
    }    

    public void SetCharInfo()
    {
        // Only ever hides the lock; nothing here shows it again, and an id of 0 is skipped.
        if(mCharIndex != 0 && CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(mCharIndex))
        {
            mpChar_Lock.SetActive(false);
        }
    }

    public void CharRefresh()
    {
        // Only the currently selected character shows the mount marker.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId == mCharIndex)
        {
            mpCharMount.Open();
        }
        else
        {
            mpCharMount.Close();
        }

        if (CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(mCharIndex))
        {
            mpChar_Lock.SetActive(false);
        }
    }

    public void OnClickBtn_Buy()
    {
        Debug.Log("클릭");
        mpCharacterMold.CharBuy(mCharIndex);
    }

    public void SetCharacterMold(CCharacterMold tpCharacterMold)
    {
        mpCharacterMold = tpCharacterMold;
    }

    public void OnClickBtn_Select()
    {
        // MainCharacterComponent의 bool형식으로 된 팻변수로 출력 greenlampoff처리
        MainManager.main.mpMainCharacterMold.mpMainCharacterPanel.isDralelor = false;

        // An empty slot (id 0) ignores the click apart from clearing the flag above.
        if (mCharIndex != 0)
        {
            // All four collection slots are cleared first so only this character's collections end
            // up marked.
            mpCharacterMold.SetSlotAllOff();

            // 캐릭터를 바꿀때, CharacterInfo에 적용된 컬렉션 이펙트를 갱신해준다
            mpCharacterMold.pCharColSetNum = 0;
            mpCharacterMold.mpCCharCollectItemSetEffect.pCharId = mCharIndex;
            // 리셋이펙트카운트
            for (int j = 0; j < CGamePlayerMgr.GetInst().mLoginAns.result.info.collect.Length; j++)
            {
                // Each collect id that exists in mDICCollects and belongs to this character turns
                // on its slot; e.g. matches in slots 1 and 3 leave pCharColSetNum at 2.
                if (CGamePlayerMgr.GetInst().mDICCollects.ContainsKey(CGamePlayerMgr.GetInst().mLoginAns.result.info.collect[j])
                    && CGamePlayerMgr.GetInst().mDICCollects[CGamePlayerMgr.GetInst().mLoginAns.result.info.collect[j]].characterId == mCharIndex)
                {
                    // 끄고키고
                    mpCharacterMold.SetSlotSwitch(CGamePlayerMgr.GetInst().mDICCollects[CGamePlayerMgr.GetInst().mLoginAns.result.info.collect[j]].slot, mCharIndex);
                }
            }
            
            //3번째 컬렉션이 열리는 캐릭터 체크후 초기화
            if (CGamePlayerMgr.GetInst().mDICCharInfo[mCharIndex].slotCnt > 3)
            {
                // isDralelor ends true only for characters with more than 3 slots. It was cleared at
                // the top of this method.
                MainManager.main.mpMainCharacterMold.mpMainCharacterPanel.isDralelor = true;
                // Characters with more than 3 slots get the extended portrait variant.
                mpCharacterMold.mpCharacterPanel.mpEquipFrame.SetCharImg(mCharIndex, true);
                
            }
            else
            {
                mpCharacterMold.mpCharacterPanel.mpEquipFrame.SetCharImg(mCharIndex);
            }
            
            SoundController.Sound.TabButtonClick();
            
            // The exp bar is shown only for owned characters, since their data lives in
            // mDICPlayerChars.
            if (CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(mCharIndex))
            {
                mpCharacterMold.mpCharacterPanel.mpEquipFrame.mpExpBar.Open();

                mpCharacterMold.mpCharacterPanel.mpEquipFrame.mpExpBar.SetExpBar(CGamePlayerMgr.GetInst().mDICPlayerChars[mCharIndex].exp,
                    CGamePlayerMgr.GetInst().mDICPlayerChars[mCharIndex].nextLevelExp,
                    CGamePlayerMgr.GetInst().mDICPlayerChars[mCharIndex].level);
            }
            else
            {
                mpCharacterMold.mpCharacterPanel.mpEquipFrame.mpExpBar.Close();
            }
            mpCharacterMold.mpCharacterPanel.mpDescPanel.SetDesc(mCharIndex);
            mpCharacterMold.mpCharacterPanel.BtnChange(mCharIndex);
            // Hides the price tag when the character is owned, shows it otherwise.
            mpCharacterMold.mpCharacterPanel.mpCharBuy.SetPrice(mCharIndex);

            // Every highlight is cleared, then this slot is lit only if owned, so picking an
            // unowned character leaves none lit.
            for (int i = 0; i < mpCharacterMold.mpCharItem.Length; i++)
            {
                mpCharacterMold.mpCharItem[i].mpSelectPanel.SetActive(false);
            }
            if (CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(mCharIndex))
            {
                mpSelectPanel.SetActive(true);
            }
        }
    }
}
