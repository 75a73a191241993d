/*
 * Fills the character description panel for a character id from CGamePlayerMgr's character and
 * skill data. The character's slotCnt picks between two variants of the skill sprite, skill name
 * and description. The equipment and possession texts are filled the same way in both variants.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDescPanel : MonoBehaviour {

    public Text mpName;
    public Text mpDesc;
    public Text mpAbility;
    public Text mpSkillName;
    public Text mpSkill;
    public Image mpSkillImg;
    public Text mpEquip;
    public Text mpPossession;

	/*캐릭터 Description에 CharId 소유 되는 곳 적어 놓은 것 작업 내용*/
    public void SetDesc(int CharId)
    {
		// Every lookup below uses this CharId in mDICCharInfo and its skill_id in mDICSkillInfo.
		int slot = CGamePlayerMgr.GetInst().mDICCharInfo[CharId].slotCnt;

		// A slotCnt above 3 switches to the c-prefixed skill sprite and the _dralelor name and
		// description, e.g. skill 12 loads Images/Skill/c12 instead of Images/Skill/12.
		if (slot > 3)
		{
			mpEquip.text = CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].etc.ToString ();
			// An empty etc2 shows a fixed placeholder text instead of a blank possession field.
			if (CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].etc2 == string.Empty)
				mpPossession.text = "없음";
			else
				mpPossession.text = CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].etc2.ToString ();
			
			mpSkillImg.sprite = Resources.Load<Sprite> ("Images/Skill/c" + CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].skill_id.ToString ());
			mpSkillName.text = CGamePlayerMgr.GetInst ().mDICSkillInfo [CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].skill_id].name_dralelor;
			mpSkill.text = CGamePlayerMgr.GetInst ().mDICSkillInfo [CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].skill_id].description_dralelor;
		}
		else
		{
			mpEquip.text = CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].etc.ToString ();
			if (CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].etc2 == string.Empty)
				mpPossession.text = "없음";
			else
				mpPossession.text = CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].etc2.ToString ();

			// In this branch skill_id 12 loads Images/Skill/12 and uses the plain name and
			// description fields.
			mpSkillImg.sprite = Resources.Load<Sprite> ("Images/Skill/" + CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].skill_id.ToString ());
			mpSkillName.text = CGamePlayerMgr.GetInst ().mDICSkillInfo [CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].skill_id].name;
			mpSkill.text = CGamePlayerMgr.GetInst ().mDICSkillInfo [CGamePlayerMgr.GetInst ().mDICCharInfo [CharId].skill_id].description;
		}
    }

}
