/*
 * Shows the skill picked in the inventory: its icon, name, count, description and price, all read
 * from the mDICSkill table of the player manager. It also keeps the skill panel's buttons matched
 * to whether that skill is equipped. SetSelectSkill stores the id and character id, and Refresh
 * redraws from those stored values after the data changes. Both finish through SkillEquipChk and
 * by showing the buy button. SetSkillPanel must be called before either, since mpSkillPanel is
 * used throughout.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSelectedSkillPanel : MonoBehaviour
{
    public int mId;
    /// <summary>
    /// Character id of the selected skill, used to look up slotCnt in mDICCharInfo; it must be a
    /// key there whenever the id is above 2004.
    /// </summary>
    private int mCharid;
    public Image SelectSkill;
    public Text mpSkillName;
    public Text mpSkillAmount;
    public Text mpSkillDesc;
    public Text mpSkillPrice;
    public CSkillPanel mpSkillPanel;

    public void SetSelectSkill(int tId, int charid)
    {
        mId = tId;
        mCharid = charid;

        // Ids above 2004 belong to characters. When that character has more than 3 slots, the
        // "c"-prefixed sprite and the _dralelor texts are used. For example, id 2005 with slotCnt 4
        // loads "Images/Skill/c2005".
        if (mId > 2004)
        {
            if (CGamePlayerMgr.GetInst().mDICCharInfo[mCharid].slotCnt > 3)
            {
                SelectSkill.sprite = Resources.Load<Sprite>("Images/Skill/c" + tId);
                mpSkillName.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mName_dralelor;
                mpSkillDesc.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mDescription_dralelor;
            }
            else
            {
                SelectSkill.sprite = Resources.Load<Sprite>("Images/Skill/" + tId);
                mpSkillName.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mName;
                mpSkillDesc.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mDescription;
            }
        }
        else
        {
            SelectSkill.sprite = Resources.Load<Sprite>("Images/Skill/" + tId);
            mpSkillName.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mName;
            mpSkillDesc.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mDescription;
        }

        mpSkillAmount.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mCount.ToString();
        mpSkillPrice.text = CGamePlayerMgr.GetInst().mDICSkill[tId].mPrice.ToString();
        SkillEquipChk();
        mpSkillPanel.AmountBuyBtnOn();
    }

    public void SetSkillPanel(CSkillPanel tpSkillPanel)
    {
        mpSkillPanel = tpSkillPanel;
    }

    public void SkillEquipChk()
    {
        // Scans the equip slots for the selected id, and a match shows the off button and ends the
        // scan. For example, with slots holding 2001, 2005 and 2003 and an id of 2005, OffBtnOff
        // runs once for slot 0, then OffBtnOn runs and the loop stops. With no match, OffBtnOff
        // runs for every slot; with no slots, neither method runs.
        for (int i = 0; i < mpSkillPanel.mpEquipSkillPanel.mpCEquipSkillArray.Length; i++)
        {
            if(mpSkillPanel.mpEquipSkillPanel.mpCEquipSkillArray[i].mpSkill.mId == mId)
            {
                mpSkillPanel.OffBtnOn();
                break;
            }
            else
            {
                mpSkillPanel.OffBtnOff();
            }
        }
    }

    /// <summary>
    /// Uses the same sprite and text choice as SetSelectSkill, with mId below 2005 matching "not
    /// above 2004". The price text is left as it was.
    /// </summary>
    public void Refresh()
    {
        if(mId < 2005)
        {
            SelectSkill.sprite = Resources.Load<Sprite>("Images/Skill/" + mId);
            mpSkillName.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mName;
            mpSkillAmount.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mCount.ToString();
            mpSkillDesc.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mDescription;
        }
        else if(CGamePlayerMgr.GetInst().mDICCharInfo[mCharid].slotCnt > 3)
        {
            SelectSkill.sprite = Resources.Load<Sprite>("Images/Skill/c" + mId);
            mpSkillName.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mName_dralelor;
            mpSkillAmount.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mCount.ToString();
            mpSkillDesc.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mDescription_dralelor;
        }
        else
        {
            SelectSkill.sprite = Resources.Load<Sprite>("Images/Skill/" + mId);
            mpSkillName.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mName;
            mpSkillAmount.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mCount.ToString();
            mpSkillDesc.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mDescription;
        }

        SkillEquipChk();
        mpSkillPanel.AmountBuyBtnOn();
    }
}
