/*
 * Fills the four skill slots under this object with the player's equipped skills from the login
 * data. Create finds the CSelcetSceneSkill components, initialises each one, assigns skill1
 * through skill4 to slots 0 through 3, updates its count and links it back to this object. Refresh
 * only reassigns skills and counts, so it depends on the array that Create built.
 */
using UnityEngine;

public class CMapInfoSkill : MonoBehaviour
{
    [SerializeField]
    public CSelcetSceneSkill[] mpSelcetSceneSkillArray;

    public CMapInfoPopUp mpMapInfoPopUp;

    public void SetMapInfoPopUp(CMapInfoPopUp tpMapInfoPopUp)
    {
        mpMapInfoPopUp = tpMapInfoPopUp;
    }

    public void Create()
    {
        // This overload skips inactive objects and returns components in hierarchy order, so slot
        // numbers follow child order; at least four are required.
        mpSelcetSceneSkillArray = gameObject.GetComponentsInChildren<CSelcetSceneSkill>();

        mpSelcetSceneSkillArray[0].Create();
        mpSelcetSceneSkillArray[0].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill1);
        mpSelcetSceneSkillArray[0].SetSkillCount();
        mpSelcetSceneSkillArray[0].SetMapInfoSkill(this);

        mpSelcetSceneSkillArray[1].Create();
        mpSelcetSceneSkillArray[1].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill2);
        mpSelcetSceneSkillArray[1].SetSkillCount();
        mpSelcetSceneSkillArray[1].SetMapInfoSkill(this);

        mpSelcetSceneSkillArray[2].Create();
        mpSelcetSceneSkillArray[2].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill3);
        mpSelcetSceneSkillArray[2].SetSkillCount();
        mpSelcetSceneSkillArray[2].SetMapInfoSkill(this);

        mpSelcetSceneSkillArray[3].Create();
        mpSelcetSceneSkillArray[3].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill4);
        mpSelcetSceneSkillArray[3].SetSkillCount();
        mpSelcetSceneSkillArray[3].SetMapInfoSkill(this);

    }

    /// <summary>
    /// Used after equipped skills change; the slots are not created or linked again.
    /// </summary>
    public void Refresh()
    {
        mpSelcetSceneSkillArray[0].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill1);
        mpSelcetSceneSkillArray[0].SetSkillCount();

        mpSelcetSceneSkillArray[1].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill2);
        mpSelcetSceneSkillArray[1].SetSkillCount();

        mpSelcetSceneSkillArray[2].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill3);
        mpSelcetSceneSkillArray[2].SetSkillCount();

        mpSelcetSceneSkillArray[3].SetEquipSkill(CGamePlayerMgr.GetInst().mLoginAns.result.info.skill4);
        mpSelcetSceneSkillArray[3].SetSkillCount();
    }


}
