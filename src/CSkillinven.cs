/*
 * Rebuilds the skill inventory list. Create destroys the existing items and sizes the content
 * area. It then instantiates one item for each key in mDICSkill, sets its skill and links it back
 * to this inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSkillinven : MonoBehaviour
{
    public CSkillPanel mpSkillPanel;
    public List<CSkillInvenItem> mpSkillInvenItemList;

    public void SetSkillPanel(CSkillPanel tpSkillPanel)
    {
        mpSkillPanel = tpSkillPanel;
    }

    public void Create()
    {
        if (mpSkillInvenItemList == null)
        {
            mpSkillInvenItemList = new List<CSkillInvenItem>();
        }
        else
        {
            for (int i = 0; i < mpSkillInvenItemList.Count; i++)
            {
                mpSkillInvenItemList[i].Destroy();
            }
            mpSkillInvenItemList.Clear();
        }

        // Height grows by 134 for every 10 owned skills, plus one fixed row. With integer
        // division, 25 skills give 25 / 10 = 2, so the height is 2 * 134 + 134 = 402.
        GetComponent<RectTransform>().sizeDelta = new Vector2(638, (CGamePlayerMgr.GetInst().mLoginAns.result.info.skill.Length / 10 * 134) + 134);

        foreach (int key in CGamePlayerMgr.GetInst().mDICSkill.Keys)
        {
            CSkillInvenItem tpMold = GameObject.Instantiate(CGamePFDataMgr.GetInst().PFSkillInvenItem) as CSkillInvenItem;
            tpMold.Create();
            tpMold.SetSkill(CGamePlayerMgr.GetInst().mDICSkill[key]);
            tpMold.transform.SetParent(gameObject.transform, true);
            tpMold.transform.localPosition = new Vector3(0, 0, 0);
            tpMold.SetSkillinven(this);
            mpSkillInvenItemList.Add(tpMold);
        }
    }
}
