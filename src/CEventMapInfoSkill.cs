/*
 * Fills four event-skill slots from the skill list in the event stage answer that the map-info
 * molds store in CGamePlayerMgr. The list is a comma-separated run of id and count pairs. Each
 * pair goes to the next CEventSelcetSceneSkill slot in order, and any slot past the last pair is
 * reset to id 0 and count 0, which the slot shows as empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEventMapInfoSkill : MonoBehaviour
{
    public CEventSelcetSceneSkill[] mpEventSelcetSceneSkill;

    public void SetEventSkill()
    {
        if (CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime != null)
        {
            if (CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.skill != string.Empty)
            {
                string[] tSkill = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.skill.Split(',');
                for (int i = 0; i < tSkill.Length; i++)
                {
                }
                int count = 0;
                // Only even indexes start a pair, so tSkill[i] is the id and tSkill[i + 1] is its
                // count; for example "2001,3,2005,1" fills slot 0 with 2001 and 3, and slot 1 with
                // 2005 and 1.
                for (int i = 0; i < tSkill.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        mpEventSelcetSceneSkill[count].SetEquipSkill(int.Parse(tSkill[i]));
                        mpEventSelcetSceneSkill[count].SetSkillCount(int.Parse(tSkill[i + 1]));
                        count++;
                    }
                }
                // Clears the slots the pairs did not reach: fewer than 4 entries leave slots 1 to
                // 3 empty, 4 or 5 leave slots 2 and 3, 6 or 7 leave slot 3, and 8 or more clear
                // nothing.
                if (tSkill.Length < 4)
                {
                    mpEventSelcetSceneSkill[1].SetEquipSkill(0);
                    mpEventSelcetSceneSkill[1].SetSkillCount(0);
                    mpEventSelcetSceneSkill[2].SetEquipSkill(0);
                    mpEventSelcetSceneSkill[2].SetSkillCount(0);
                    mpEventSelcetSceneSkill[3].SetEquipSkill(0);
                    mpEventSelcetSceneSkill[3].SetSkillCount(0);
                }
                else if (tSkill.Length < 6)
                {
                    mpEventSelcetSceneSkill[2].SetEquipSkill(0);
                    mpEventSelcetSceneSkill[2].SetSkillCount(0);
                    mpEventSelcetSceneSkill[3].SetEquipSkill(0);
                    mpEventSelcetSceneSkill[3].SetSkillCount(0);
                }
                else if (tSkill.Length < 8)
                {
                    mpEventSelcetSceneSkill[3].SetEquipSkill(0);
                    mpEventSelcetSceneSkill[3].SetSkillCount(0);
                }

            }
            else
            {
                // An empty skill string resets all four slots to the empty id 0.
                mpEventSelcetSceneSkill[0].SetEquipSkill(0);
                mpEventSelcetSceneSkill[0].SetSkillCount(0);
                mpEventSelcetSceneSkill[1].SetEquipSkill(0);
                mpEventSelcetSceneSkill[1].SetSkillCount(0);
                mpEventSelcetSceneSkill[2].SetEquipSkill(0);
                mpEventSelcetSceneSkill[2].SetSkillCount(0);
                mpEventSelcetSceneSkill[3].SetEquipSkill(0);
                mpEventSelcetSceneSkill[3].SetSkillCount(0);
            }
        }
       
    }

}
