/*
 * One equipped-skill slot in the map info popup. Create finds its own Image and the child Text,
 * SetEquipSkill picks the skill and its icon, SetSkillCount shows the owned count, and a click
 * opens the purchase panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSelcetSceneSkill : MonoBehaviour
{
    public int mId = 0;
    public CSkill mpSkill;
    public Image mpSkillImg;
    public Text mpSkillCount;
    public CMapInfoSkill mpMapInfoSkill;

    public void SetMapInfoSkill(CMapInfoSkill tpMapInfoSkill)
    {
        mpMapInfoSkill = tpMapInfoSkill;
    }

    public void Create()
    {
        // 자신의 Image와 자식의 Text를 가져옵니다.
        mpSkillImg = gameObject.GetComponent<Image>();
        mpSkillCount = gameObject.GetComponentInChildren<Text>();
    }

    public void SetEquipSkill(int tId)
    {
        // Ids below 2000 mean an empty slot: it gets a fresh CSkill and the generic 1900 icon, and
        // SetSkillCount hides its count.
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
            // For ids above 2004, the "c" icon is used when the owning character has more than 3
            // slots; id 2007 with slotCnt 4 loads "Images/Skill/c2007".
            if (mId > 2004)
            {
                if (CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                }
                else
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
            }
            else
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
        }

    }

    public void SetSkillCount()
    {
        if (mId < 2000)
        {
            mpSkillCount.gameObject.SetActive(false);
        }
        else
        {
            mpSkillCount.gameObject.SetActive(true);
            mpSkillCount.text = CGamePlayerMgr.GetInst().mDICSkill[mId].mCount.ToString();
        }
    }

    public void OnClickbtn_Buy()
    {
        SoundController.Sound.Click();
        // An id of exactly 2000 is treated as a skill above, but it opens no purchase panel here.
        if (mId > 2000)
        {
            mpMapInfoSkill.mpMapInfoPopUp.mpMapInfoPopUpMold.mpSkillBuyMapMold.mpSkillBuyMapPanel.SetItem(mId);
            mpMapInfoSkill.mpMapInfoPopUp.mpMapInfoPopUpMold.mpSkillBuyMapMold.Open();
        }
    }
}
