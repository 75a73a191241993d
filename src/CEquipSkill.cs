/*
 * Shows one equipped skill slot and sends requests to change it. The owning panel calls Create,
 * then SetIndex and SetEquipSkill with the player's stored skill id, which picks the slot's image,
 * count text and empty flag. A click on the equip button posts a skill.set request for this slot
 * with the skill chosen in the selected-skill panel. The reply updates the player's stored skill
 * for the returned index and rebuilds the whole equip panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CEquipSkill : MonoBehaviour
{
    public int mId;
    /// <summary>
    /// Slot number sent as the request index; the panel assigns 1 to 4, matching skill1 to skill4
    /// and the reply's index switch.
    /// </summary>
    public int mIndex;
    public Image mpSkillImg;
    public CSkill mpSkill;
    public CEquipSkillPanel mpEquipSkillPanel;

    public Button mpEquipBtn;
    public Button mpSelectBtn;

    public Text mpCountText;

    public bool isEmpty;

    public void SetIndex(int tIndex)
    {
        mIndex = tIndex;
    }

    public void SetEquipSkillPanel(CEquipSkillPanel tpEquipSkillPanel)
    {
        mpEquipSkillPanel = tpEquipSkillPanel;
    }

    public void Create()
    {
        // Must run before SetEquipSkill, which writes to this image.
        mpSkillImg = gameObject.GetComponent<Image>();
    }

    public void SetEquipSkill(int tId)
    {
        // Ids below 2000 mark an empty slot: a blank CSkill stands in, a fixed image is shown and
        // the count is hidden. Ids from 2000 up are looked up in the player's skill table.
        if (tId < 2000)
        {
            mId = tId;
            isEmpty = true;
            mpSkill = new CSkill();
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + 1900);
            mpCountText.gameObject.SetActive(false);
        }
        else
        {
            isEmpty = false;
            // Only ids above 2004 use the character's slot count to pick the image; for example
            // 2003 takes the else branch and loads the plain image path.
            if (tId > 2004)
            {
                mId = tId;
                mpSkill = CGamePlayerMgr.GetInst().mDICSkill[mId];
                //캐릭터 에스퍼 슬롯이 4개일 경우 이미지를 변경하게 한다.
                if (CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
                }
                else
                {
                    mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
                }
                mpCountText.gameObject.SetActive(true);
                mpCountText.text = mpSkill.mCount.ToString();
            }
            else
            {
                mId = tId;
                mpSkill = CGamePlayerMgr.GetInst().mDICSkill[mId];
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
                mpCountText.gameObject.SetActive(true);
                mpCountText.text = mpSkill.mCount.ToString();
            }
        }
    }

    //장착 스킬
    public void OnClickBtn_select()
    {
        // Only ids above 2000 respond, so an empty slot ignores the click.
        if (mId > 2000)
        {
            SoundController.Sound.TabButtonClick();
            mpEquipSkillPanel.mpSkillPanel.mpSelectedSkillPanel.SetSelectSkill(mpSkill.mId, mpSkill.mCharacterId);
        }
    }

    public void OnClickBtn_Equip()
    {
        SoundController.Sound.Char_Skill_Equiped();

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> postHeader = null;
        postHeader = new Dictionary<string, string>();

        SkillSetReq data = new SkillSetReq();

        data.method = "skill.set";
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.index = mIndex;
        // The skill to equip comes from the selected-skill panel, not from this slot; this slot
        // only supplies the index.
        data.id = mpEquipSkillPanel.mpSkillPanel.mpSelectedSkillPanel.mId;

        string str = string.Empty;
        str = JsonUtility.ToJson(data);
        postHeader.Add("data", str);
        //버젼 체크를 위하여
        if (Application.version == "9.02")
        {
            postHeader.Add("version", Application.version);
        }

        // OnSkillRemoveAns receives the reply string.
        CGameClient.GetInst().post(url, postHeader, this, this.OnSkillRemoveAns);
    }

    public void OnSkillRemoveAns(string tJsonString)
    {
        SkillSetAns skillSetAns = JsonUtility.FromJson<SkillSetAns>(tJsonString);

        if (skillSetAns.status == "ok")
        {
            // The reply's auth replaces the stored one, which later requests in this code read
            // back from mLoginAns.
            CGamePlayerMgr.GetInst().mLoginAns.auth = skillSetAns.auth;

            // Only the stored skill field for the returned slot index is copied; the other stored
            // skills stay unchanged.
            switch (skillSetAns.result.index)
            {
                case 1:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill1 = skillSetAns.result.info.skill1;
                    break;
                case 2:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill2 = skillSetAns.result.info.skill2;
                    break;
                case 3:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill3 = skillSetAns.result.info.skill3;
                    break;
                case 4:
                    CGamePlayerMgr.GetInst().mLoginAns.result.info.skill4 = skillSetAns.result.info.skill4;
                    break;
            }

            // Create rebuilds every slot from the updated stored ids, then the selected panel
            // rechecks its equip state and the equip event panel is hidden.
            mpEquipSkillPanel.Create();
            mpEquipSkillPanel.mpSkillPanel.mpSelectedSkillPanel.SkillEquipChk();
            mpEquipSkillPanel.mpSkillPanel.mpCharacterMold.mpSkillEquipEventPanel.SetActive(false);
        }
        else
        {
            // On any status other than ok, the selection is cancelled through the skill panel.
            mpEquipSkillPanel.mpSkillPanel.OnClickBtn_CancelBtn();
        }
    }

    /// <summary>
    /// Shows the select button and hides equip; EquipBtnOn does the reverse, so only one of the two
    /// is visible.
    /// </summary>
    public void BtnInit()
    {
        mpEquipBtn.gameObject.SetActive(false);
        mpSelectBtn.gameObject.SetActive(true);
    }

    public void EquipBtnOn()
    {
        mpEquipBtn.gameObject.SetActive(true);
        mpSelectBtn.gameObject.SetActive(false);
    }

    public void EquipEmptySlot()
    {

    }
}
