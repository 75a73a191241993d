/*
 * Runs one bottom-bar skill slot: it stores a skill id and its CSkill, shows the skill's sprite
 * and count, and sends the id to GameController when clicked. The bar calls
 * SetPlayScene_UI_Bottom, Create, one of the four setters chosen by event type, and then
 * SetSkillCountText. Create must come before a setter, because the setters write into the Image it
 * fetches. Each setter treats ids below 2000 as an empty slot, giving a new CSkill and the sprite
 * named 1900. Other ids are looked up in a table kept by CGamePlayerMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSkill_InGame : MonoBehaviour 
{
    public CPlayScene_UI_Bottom mpPlayScene_UI_Bottom;
    public CSkill mpSkill;
    public int mId;
    public int mIndex;
    public Text mpSkillCountText;
    public Image mpSkillImg;

    public void SetPlayScene_UI_Bottom(CPlayScene_UI_Bottom tpPlayScene_UI_Bottom)
    {
        mpPlayScene_UI_Bottom = tpPlayScene_UI_Bottom;
    }

    /// <summary>
    /// Takes the Image on this same object; the setters and SetKillImg assign its sprite, so an
    /// Image must be attached here.
    /// </summary>
    public void Create()
    {
        mpSkillImg = gameObject.GetComponent<Image>();
    }

    /// <summary>
    /// Used for NORMAL events; ids of 2000 or more must be keys of mDICEventSkill, or the indexer
    /// throws KeyNotFoundException. For every id above 2004, each branch here loads
    /// "Images/Skill/c" followed by the CSkill's mId.
    /// </summary>
    public void SetEventSkill(int tId)
    {
        if (tId < 2000)
        {
            mId = tId;
            mpSkill = new CSkill();
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + 1900);
        }
        else
        {
            mId = tId;
            mpSkill = CGamePlayerMgr.GetInst().mDICEventSkill[mId];

            Debug.Log(mpSkill.mCharacterId);
            if (mId > 2004)
            {
                if (mpSkill.mCharacterId > 0)
                {
                    // The slot-count lookup goes through mDICSkill with this id, not the event
                    // table, so the id must also be a key of mDICSkill and its character a key of
                    // mDICCharInfo.
                    if (CGamePlayerMgr.GetInst().mDICCharInfo[
                        CGamePlayerMgr.GetInst().mDICSkill[mId].mCharacterId].slotCnt > 3)
                    {
                        mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                    }
                    else
                    {
                        mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                    }
                }
                else
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                }
            }
            else
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
            }           
        }
    }

    /// <summary>
    /// Used for INTERACTION and BATTLE; reads mDICBattleEventSkill. Here the c prefix needs a
    /// positive character id whose character has a slotCnt above 3; id 2005 with slotCnt 3 loads
    /// "Images/Skill/" plus the skill's mId.
    /// </summary>
    public void SetBattleEventSkill(int tId)
    {
        if (tId < 2000)
        {
            mId = tId;
            mpSkill = new CSkill();
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + 1900);
        }
        else
        {
            mId = tId;
            mpSkill = CGamePlayerMgr.GetInst().mDICBattleEventSkill[mId];

            if (mId > 2004)
            {
                if (mpSkill.mCharacterId > 0)
                {
                    if (CGamePlayerMgr.GetInst().mDICCharInfo[
                        CGamePlayerMgr.GetInst().mDICSkill[mId].mCharacterId].slotCnt > 3)
                    {
                        mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                    }
                    else
                    {
                        mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
                    }
                }
                else
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
                }
            }
            else
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
            }
        }
    }

    /// <summary>
    /// Used for MEGASTAGE; reads mDICMegaStageSkill and, like SetEventSkill, loads the c-prefixed
    /// sprite for every id above 2004.
    /// </summary>
    public void SetMegaStageSkill(int tId)
    {
        if (tId < 2000)
        {
            mId = tId;
            mpSkill = new CSkill();
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + 1900);
        }
        else
        {
            mId = tId;
            mpSkill = CGamePlayerMgr.GetInst().mDICMegaStageSkill[mId];

            if (mId > 2004)
            {
                if (mpSkill.mCharacterId > 0)
                {
                    if (CGamePlayerMgr.GetInst().mDICCharInfo[
                        CGamePlayerMgr.GetInst().mDICSkill[mId].mCharacterId].slotCnt > 3)
                    {
                        mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                    }
                    else
                    {
                        mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                    }
                }
                else
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                }
            }
            else
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
            }
        }
    }

    /// <summary>
    /// Used for NONE with the login skill ids; reads mDICSkill. For ids above 2004 there is no
    /// character-id check, so mpSkill.mCharacterId must be a key of mDICCharInfo.
    /// </summary>
    public void SetSkill(int tId)
    {
        if (tId < 2000)
        {
            mId = tId;
            mpSkill = new CSkill();
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + 1900);
        }
        else
        {
            mId = tId;
            mpSkill = CGamePlayerMgr.GetInst().mDICSkill[mId];

            if (mId > 2004)
            {
                if (CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                }
                else
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
                }
            }
            else
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
            }
        }
    }

    /// <summary>
    /// Sends mId, so a padded slot sends 0. INTERACTION and BATTLE share BattleEventSkillUse, and
    /// any other event type only plays the click sound.
    /// </summary>
    public void OnClickBtn_Skill_InGame()
    {
        SoundController.Sound.TabButtonClick();

        if (CGamePlayerMgr.GetInst().mEventType == CEventState.NONE)
        {
            // Only the NONE path clears mIsDralelorSkillSlot before using the skill.
            CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
            GameController.action.SkillUse(mId);
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.NORMAL)
        {
            GameController.action.EventSkillUse(mId);
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.INTERACTION)
        {
            GameController.action.BattleEventSkillUse(mId);
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.BATTLE)
        {
            GameController.action.BattleEventSkillUse(mId);
        }
        else if (CGamePlayerMgr.GetInst().mEventType == CEventState.MEGASTAGE)
        {
            GameController.action.MegaStageSkillUse(mId);
        }
    }

    /// <summary>
    /// Branches on mpSkill.mId rather than mId, so an empty slot shows no text; a setter must have
    /// run first so that mpSkill is set.
    /// </summary>
    public void SetSkillCountText()
    {
        if (mpSkill.mId < 2000)
        {
            mpSkillCountText.text = string.Empty;
        }
        else
        {
            mpSkillCountText.text = mpSkill.mCount.ToString();
        }
    }

    /// <summary>
    /// Picks the sprite again from the stored state: it tests mpSkill.mId against 2000 but mId
    /// against 2004, and it looks the character up through mpSkill.mCharacterId.
    /// </summary>
    public void SetKillImg()
    {
        if (mpSkill.mId < 2000)
        {
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + 1900);
        }
        else
        {
            if (mId > 2004)
            {
                if (CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                }
                else
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
                }
            }
            else
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
            }
        }
    }
}
