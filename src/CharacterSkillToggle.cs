/*
 * Switches between the character and skill panels with a click sound. Each switch acts only if the
 * target panel is not already active in the hierarchy. Returning to characters also calls
 * InitSelectChar on the character mold and the skill panel's cancel handler.
 */
using UnityEngine;

public class CharacterSkillToggle : MonoBehaviour {

	public GameObject CharacterPanel;
	public GameObject SkillPanel;

	public CCharacterMold mpCharacterMold = null;

	void Start () 
	{
		CharacterPanel.SetActive(true);
	}
	
	public void SkillPanelToggle()
	{
		SoundController.Sound.TabButtonClick();

		if (SkillPanel.activeInHierarchy == false) 
		{
			CharacterPanel.SetActive(false);
			SkillPanel.SetActive(true);
		}
	}

	public void CharacterPanelToggle()
	{
		SoundController.Sound.TabButtonClick();

		if (CharacterPanel.activeInHierarchy == false) 
		{
			CharacterPanel.SetActive(true);
			mpCharacterMold.InitSelectChar();
			SkillPanel.SetActive(false);
			SkillPanel.GetComponentInChildren<CSkillPanel>().OnClickBtn_CancelBtn ();
		}
	}
}
