/*
 * Coordinates the skill screen. Create finds the inventory, equip-slot and selected-skill child
 * panels, links each back to this panel, and builds the inventory and the slots. Button handlers
 * equip the selected skill into the first empty slot, send a "skill.remove" request for the slot
 * holding it, or open the buy dialog for it. The helpers switch the equip, cancel and off buttons:
 * OffBtnOn hides equip and cancel, while OffBtnOff shows equip and hides cancel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSkillPanel : MonoBehaviour
{
    public CCharacterMold mpCharacterMold;
    public CSkillinven mpSkillinven;
    public CEquipSkillPanel mpEquipSkillPanel;
    public CSelectedSkillPanel mpSelectedSkillPanel;
    public Button mpSkillAmountBuyBtn;
    public Button mpSkillEquipBtn;
    public Button mpCancelBtn;
    public Button mpSkillOffBtn;

    public void SetCharacterMold(CCharacterMold tpCharacterMold)
    {
        mpCharacterMold = tpCharacterMold;
    }

    public void Create()
    {
        mpSkillinven = gameObject.GetComponentInChildren<CSkillinven>();
        mpEquipSkillPanel = gameObject.GetComponentInChildren<CEquipSkillPanel>();
        mpSelectedSkillPanel = gameObject.GetComponentInChildren<CSelectedSkillPanel>();

        mpSelectedSkillPanel.SetSkillPanel(this);
        mpEquipSkillPanel.SetSkillPanel(this);
        mpSkillinven.SetSkillPanel(this);

        mpSkillinven.Create();
        mpEquipSkillPanel.Create();
    }

    public void OnClickBtn_SkillEquipBtn()
    {
        SoundController.Sound.TabButtonClick();
        // chk stops the loop from equipping after the first empty slot, so one click fills at most
        // one slot; smsChk records whether any empty slot was found.
        bool chk = false, smsChk = false;
        for(int i = 0;i < mpEquipSkillPanel.mpCEquipSkillArray.Length; i++)
        {
            if(mpEquipSkillPanel.mpCEquipSkillArray[i].isEmpty && chk == false)
            {
                chk = true;
                mpEquipSkillPanel.mpCEquipSkillArray[i].OnClickBtn_Equip();
                smsChk = true;
            }
        }

        if(smsChk == false)
            Debug.Log("스킬을 장착할 공간이 없습니다.");
    }

    public void OnClickBtn_CancelBtn()
    {
        // First restores the off/equip buttons for the selected skill, then resets the buttons on
        // every slot.
        mpSelectedSkillPanel.SkillEquipChk();

        for (int i = 0; i < mpEquipSkillPanel.mpCEquipSkillArray.Length; i++)
        {
            mpEquipSkillPanel.mpCEquipSkillArray[i].BtnInit();
        }
    }

    public void OnClickBtn_SkillOff()
    {
        int tIndex = 0;

        SoundController.Sound.Char_Skill_Equiped();
        // The index sent to the server counts from 1, so a match at array position 2 sends 3. If
        // no slot holds the selected skill, tIndex stays 0 and is sent as is.
        for (int i = 0; i < mpEquipSkillPanel.mpCEquipSkillArray.Length; i++)
        {
            if (mpEquipSkillPanel.mpCEquipSkillArray[i].mpSkill.mId == mpSelectedSkillPanel.mId)
            {
                tIndex = i + 1;
                break;
            }
        }

        string uOriginalUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //Http 통신
        Dictionary<string, string> vPostHeader = null;
        vPostHeader = new Dictionary<string, string>();

        //패킷 만들기
        SkillRemoveReq tPacket = new SkillRemoveReq();
        tPacket.method = "skill.remove";
        tPacket.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tPacket.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tPacket.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tPacket.index = tIndex;
        string tResult = string.Empty;
        tResult = JsonUtility.ToJson(tPacket);

        vPostHeader.Add("data", tResult);
        if (Application.version == "9.02")
        {
            vPostHeader.Add("version", Application.version);
        }

        CGameClient.GetInst().post(uOriginalUrl, vPostHeader, this, OnSkillRemoveAns);
    }

    public void OnSkillRemoveAns(string tJsonString)
    {
        SkillRemoveAns tSkillRemoveAns = JsonUtility.FromJson<SkillRemoveAns>(tJsonString);
        if (tSkillRemoveAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tSkillRemoveAns.auth;

            // Only the skill field named by the returned index is copied into the stored login
            // info. Other index values copy nothing, but the slots are still rebuilt below.
            switch (tSkillRemoveAns.result.index)
            {
                case 1:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill1 = tSkillRemoveAns.result.info.skill1;
                    break;
                case 2:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill2 = tSkillRemoveAns.result.info.skill2;
                    break;
                case 3:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill3 = tSkillRemoveAns.result.info.skill3;
                    break;
                case 4:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill4 = tSkillRemoveAns.result.info.skill4;
                    break;
            }

            // The slots are rebuilt from the updated login info before the button check runs, so
            // the off button reflects the removal.
            mpEquipSkillPanel.Create();
            mpSelectedSkillPanel.SkillEquipChk();
        }
    }

    public void SkillEquipEventOn()
    {
        mpSkillEquipBtn.gameObject.SetActive(false);
        mpCancelBtn.gameObject.SetActive(true);
    }

    public void SkillEquipEventOff()
    {
        mpSkillEquipBtn.gameObject.SetActive(true);
        mpCancelBtn.gameObject.SetActive(false);
    }

    public void AmountBuyBtnOn()
    {
        mpSkillAmountBuyBtn.gameObject.SetActive(true);
    }

    public void AmountBuyBtnOff()
    {
        mpSkillAmountBuyBtn.gameObject.SetActive(false);
    }

    public void OffBtnOn()
    {
        mpSkillOffBtn.gameObject.SetActive(true);
        mpSkillEquipBtn.gameObject.SetActive(false);
        mpCancelBtn.gameObject.SetActive(false);        
    }

    public void OffBtnOff()
    {
        mpSkillOffBtn.gameObject.SetActive(false);
        SkillEquipEventOff();
    }

    public void OnClickBtn_SkillBuySet()
    {
        SoundController.Sound.TabButtonClick();
        // The dialog is opened first, then SetItem loads the selected skill's sprite and resets
        // the count to 1.
        mpCharacterMold.mpSkillBuyMold.Open();
        mpCharacterMold.mpSkillBuyMold.mpSkillBuyPanel.SetItem(mpSelectedSkillPanel.mId);
    }

    public void Tapsound()
    {
        SoundController.Sound.TabButtonClick();
    }
}
