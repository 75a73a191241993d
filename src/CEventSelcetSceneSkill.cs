/*
 * Shows one event skill in a slot: its icon is loaded from Resources by skill id, and its
 * remaining count goes into a text label. SetEquipSkill must run before SetSkillCount, because the
 * count step reads the mId that SetEquipSkill stores.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEventSelcetSceneSkill : MonoBehaviour
{
    

    public int mId;
    public CSkill mpSkill;
    public Image mpSkillImg;
    public Text mpSkillCount;

    public CEventMapInfoSkill mpEventMapInfoSkill;

    public void SetEquipSkill(int tId)
    {
        // Ids below 2000, such as the 0 that CEventMapInfoSkill uses to clear a slot, get a new
        // CSkill and a fixed placeholder icon instead of a dictionary lookup.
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
            // Ids above 2004 use the "c"-prefixed icon path in every branch below, while ids 2000
            // to 2004 use the plain path.
            if (mId > 2004)
            {
                if (mpSkill.mCharacterId > 0)
                {
                    if (CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
                    {

                        Debug.Log(mId);
                        mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                    }
                    else
                    {
                        Debug.Log(mId);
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

    public void SetSkillCount(int tCount)
    {
        // Slots holding an id below 2000 are empty, so their count label is hidden instead of
        // given a number.
        if (mId < 2000)
        {
            mpSkillCount.gameObject.SetActive(false);

        }
        else
        {
            mpSkillCount.text = tCount.ToString();
        }
    }
}
