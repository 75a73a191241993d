/*
 * Holds the skill purchase dialog. Create finds the child CSkillBuyPanel and links it back to this
 * mold, and Open and Close show or hide both together. Closing also resets the panel's count to 1,
 * and Close_NoSound does the same without the click sound.
 */
using UnityEngine;

public class CSkillBuyMold : MonoBehaviour
{
    public CSkillBuyPanel mpSkillBuyPanel;
    public CCharacterMold mpCharacterMold;

    public void Create()
    {
        mpSkillBuyPanel = GetComponentInChildren<CSkillBuyPanel>();
        mpSkillBuyPanel.SetSkillBuyMold (this);
    }

    public void SetCharacterMold(CCharacterMold tpCharacterMold)
    {
        mpCharacterMold = tpCharacterMold;
    }

    public void Open()
    {
        gameObject.SetActive(true);

        mpSkillBuyPanel.Open();
    }

    public void Close()
    {
        SoundController.Sound.Click();
        mpSkillBuyPanel.Close();

        gameObject.SetActive(false);
    }

    public void Close_NoSound()
    {
        mpSkillBuyPanel.Close();
        gameObject.SetActive(false);
    }
}
