/*
 * Builds the four equipped-skill slots from the player's stored skill ids. Create takes the
 * CEquipSkill children in hierarchy order, and for each one sets up its image and buttons, links
 * it back here, gives it slot index 1 to 4 and loads skill1 to skill4 into it.
 */
using UnityEngine;

public class CEquipSkillPanel : MonoBehaviour
{
    public CEquipSkill[] mpCEquipSkillArray;

    public CSkillPanel mpSkillPanel;

    public void Create()
    {
        // At least four children are needed; the first four in hierarchy order become slots 1 to
        // 4.
        mpCEquipSkillArray = gameObject.GetComponentsInChildren<CEquipSkill>();

        mpCEquipSkillArray[0].Create();
        mpCEquipSkillArray[0].BtnInit();
        mpCEquipSkillArray[0].SetEquipSkillPanel(this);
        mpCEquipSkillArray[0].SetIndex(1);
        mpCEquipSkillArray[0].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill1);

        mpCEquipSkillArray[1].Create();
        mpCEquipSkillArray[1].BtnInit();
        mpCEquipSkillArray[1].SetEquipSkillPanel(this);
        mpCEquipSkillArray[1].SetIndex(2);
        mpCEquipSkillArray[1].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill2);

        mpCEquipSkillArray[2].Create();
        mpCEquipSkillArray[2].BtnInit();
        mpCEquipSkillArray[2].SetEquipSkillPanel(this);
        mpCEquipSkillArray[2].SetIndex(3);
        mpCEquipSkillArray[2].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill3);

        mpCEquipSkillArray[3].Create();
        mpCEquipSkillArray[3].BtnInit();
        mpCEquipSkillArray[3].SetEquipSkillPanel(this);
        mpCEquipSkillArray[3].SetIndex(4);
        mpCEquipSkillArray[3].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill4);
    }

    public void SetSkillPanel(CSkillPanel tpSkillPanel)
    {
        mpSkillPanel = tpSkillPanel;
    }

    /// <summary>
    /// Reloads ids only, so Create must have run first to fill the array and each slot's image.
    /// </summary>
    public void Refresh()
    {
        mpCEquipSkillArray[0].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill1);
        mpCEquipSkillArray[1].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill2);
        mpCEquipSkillArray[2].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill3);
        mpCEquipSkillArray[3].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill4);
    }
}
