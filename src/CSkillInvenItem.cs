/*
 * One icon in the skill inventory, showing a skill's sprite and count. Clicking it sends the
 * skill's id and character id to the selected-skill panel, reached through the owning inventory
 * set by SetSkillinven.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSkillInvenItem : MonoBehaviour
{
    public CSkill mpSkill;
    public Image mpSkillImg;
    public CSkillinven mpSkillinven;
    public Text mpCountText;

    public void Create()
    {
        
    }

    public void SetSkill(CSkill tpSkill)
    {
        mpSkill = tpSkill;

        // For ids above 2004, a sprite loads only when mCharacterId is above 1001, and the image
        // otherwise keeps its current sprite. A slot count above 3 picks the "c" variant, and 3 or
        // fewer picks the plain one.
        if(mpSkill.mId > 2004)
        {
            if(mpSkill.mCharacterId > 1001 && CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
            }
            else if(mpSkill.mCharacterId > 1001 && CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt < 4)
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
            }
            
        }
        else
        {
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
        }
        
        
        mpCountText.text = mpSkill.mCount.ToString();
    }

    public void SetSkillinven(CSkillinven tpSkillinven)
    {
        mpSkillinven = tpSkillinven;
    }

    public void OnClickBtn_SkillInvenItem()
    {
        mpSkillinven.mpSkillPanel.mpSelectedSkillPanel.SetSelectSkill(mpSkill.mId, mpSkill.mCharacterId);
        SoundController.Sound.TabButtonClick();
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
