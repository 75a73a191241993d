/*
 * Runs the on-screen button for a random in-game skill, with a separate mode for mega stages.
 * SetOnSkillButton rolls a skill key from the player manager's random-skill list, or uses 2012 in
 * the tutorial. It stores the key in mId and shows that skill's sprite on both the button and the
 * slider. OnClickBtn_Skill_InGame then passes mId or the mega skill to GameController according to
 * mEventType. SetSkillOff and SetSkillOff_MegaDralelor return the button to its off state.
 * Button.interactable is the shared guard: both SetOn methods act only while it is false, so a
 * skill that is already shown is not rolled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSkill_InGame_Dralelor : MonoBehaviour {

	public CPlayScene_UI_Bottom	        mpPlayScene_UI_Bottom;
	public CSkill                       	mpSkill = null;
	public Slider 		                mpDralelorSkillSlider = null;
	
	/// <summary>
	/// Skill key chosen by SetOnSkillButton and read on click. It stays 0 until the first roll, and
	/// the mega path never changes it.
	/// </summary>
	public int                         	mId = 0;
	public int                          	mIndex = 0;
	
	public Text                         	mpSkillCountText = null;
	public Image		             	mpSkillImg = null;
	/// <summary>
	/// Placeholder shown on the button and slider while no skill is rolled.
	/// </summary>
	public Sprite		             	mpRandomSprite = null;
	
	public Image		             	mpDralelorSkillOnoff = null;
	/// <summary>
	/// Index 0 is the off indicator and index 1 the on indicator.
	/// </summary>
	public Sprite[]                         mpDralelorSkillonoffImage;

	public GameObject	         	mpSkillOnParticle = null;
	public GameObject	         	mpSkillOffParticle = null;

	public GameObject	         	mpMegaSkillOnParticle = null;

	/// <summary>
	/// Index 0 is the disabled mega state set by SetMegaDralelorSkill; index 1 is the ready state,
	/// which is also kept after use.
	/// </summary>
	public Sprite[]                         megacyonSkillState;

	public void SetPlayScene_UI_Bottom( CPlayScene_UI_Bottom tpPlayScene_UI_Bottom ){

		mpPlayScene_UI_Bottom = tpPlayScene_UI_Bottom;
	}

	/// <summary>
	/// Caches the Image, so it must run before any method that writes mpSkillImg.sprite. On a mega
	/// stage state 1 is set first, but SetMegaDralelorSkill then overwrites it, leaving state 0 and a
	/// disabled button.
	/// </summary>
	public void Create()   {

		mpSkillImg = gameObject.GetComponent<Image>();

		if(GameController.action.isMegaStage){

				mpSkillImg.sprite	= megacyonSkillState[1];
				mpDralelorSkillSlider.GetComponent<Image>().sprite = megacyonSkillState[1];

				SetMegaDralelorSkill();
		}
	}

	/// <summary>
	/// Sets the off indicator, disables the button and shows the placeholder; tId is not read.
	/// </summary>
	public void SetSkill( int tId ){

		mpDralelorSkillOnoff.sprite = mpDralelorSkillonoffImage[0];

		gameObject.GetComponent<Button>().interactable = false;

		mpSkillImg.sprite	= mpRandomSprite;
                mpDralelorSkillSlider.GetComponent<Image>().sprite = mpRandomSprite;
	}

	/// <summary>
	/// Same off state as SetSkill, but shows mega state 0 instead of the placeholder.
	/// </summary>
	public void SetMegaDralelorSkill(){

		mpDralelorSkillOnoff.sprite = mpDralelorSkillonoffImage[0];

		gameObject.GetComponent<Button>().interactable = false;

		mpSkillImg.sprite	= megacyonSkillState[0];
                mpDralelorSkillSlider.GetComponent<Image>().sprite = megacyonSkillState[0];
	}



	/// <summary>
	/// Does nothing while the button is interactable. Passing bt false leaves it disabled, so the
	/// next call rolls and shows a new skill.
	/// </summary>
	public void SetOnSkillButton( bool bt ){

		if ( GetComponent<Button>().interactable == false ) {
			int tLv = GameController.action.lv;

			// The int overload of Random.Range excludes its maximum, so a list of 5 gives an index
			// from 0 to 4; the list must not be empty.
			int tRandom = Random.Range(0,CGamePlayerMgr.GetInst().mListRandomSkill.Count);
			int tSkillKey = CGamePlayerMgr.GetInst().mListRandomSkill[tRandom];

			// In the tutorial the rolled value is replaced, so the key is always 2012.
			if(GameController.action.isTutorial)
			{
				tSkillKey = 2012;
			}
			else
			{
				tSkillKey = CGamePlayerMgr.GetInst().mListRandomSkill[tRandom];
			}

			mId = tSkillKey;

			// Turning the particle off and then on restarts it even if it is already showing.
			mpSkillOnParticle.SetActive(false);
			mpSkillOnParticle.SetActive(true);
			mpSkillOnParticle.GetComponent<AutoSetActiceFalseObject>().AutoSetActive(0.6f);

			// A selected character with more than 3 slots uses the "bc" sprite set; for example,
			// key 2012 with slotCnt 4 loads Images/Skill/bc2012, and any other slot count loads
			// Images/Skill/b2012.
			if(CGamePlayerMgr.GetInst().mDICCharInfo[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].slotCnt > 3)
			{
				mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/bc" + tSkillKey);
                                mpDralelorSkillSlider.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Skill/bc" + tSkillKey);
			}
			else
			{
				mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/b" + tSkillKey);
                                mpDralelorSkillSlider.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Skill/b" + tSkillKey);
			}

			GetComponent<Button>().interactable = bt;
			mpDralelorSkillOnoff.sprite = mpDralelorSkillonoffImage[1];
			mpPlayScene_UI_Bottom.mpDralelorParticle.SetActive(true);
		}
	}

	/// <summary>
	/// Event type 0 also flags the dralelor slot and advances the tutorial. Types 1 to 3 only use mId,
	/// type 4 uses the mega skill and ignores mId, and any other value does nothing.
	/// </summary>
	public void OnClickBtn_Skill_InGame(){

		SoundController.Sound.TabButtonClick();

		if( CGamePlayerMgr.GetInst().mEventType == 0)
		{
			CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 1;

			GameController.action.RandomSkillUse( mId );
			if( GameController.action.isTutorial )
			{
				ContorllerTutorial.controllerTutorial.NextInvoke();
			}

		}
		else if( CGamePlayerMgr.GetInst().mEventType == 1)
		{
			GameController.action.RandomSkillUse( mId );
		}
		else if( CGamePlayerMgr.GetInst().mEventType == 2)
		{
			GameController.action.RandomSkillUse( mId );
		}
		else if( CGamePlayerMgr.GetInst().mEventType == 3)
		{
			GameController.action.RandomSkillUse( mId );
		}
		else if( CGamePlayerMgr.GetInst().mEventType == 4)
		{
			GameController.action.MegaDralelorSkillUse();
		}
	}

	/// <summary>
	/// Also sets isMoving to true and useItem to false, and zeroes the bottom UI's dralelor slider.
	/// </summary>
	public void SetSkillOff(){

		// Unlike the other methods, this one also changes game flags and clears the bottom UI's
		// slider and particle.
		GameController.action.isMoving = true;
		GameController.action.useItem = false;

		mpSkillOffParticle.SetActive(false);
		mpSkillOffParticle.SetActive(true);
		mpSkillOffParticle.GetComponent<AutoSetActiceFalseObject>().AutoSetActive(0.6f);

		Debug.Log ("SetSkillOff");

		mpSkillImg.sprite = mpRandomSprite;
                mpDralelorSkillSlider.GetComponent<Image>().sprite = mpRandomSprite;

		mpDralelorSkillOnoff.sprite = mpDralelorSkillonoffImage[0];
		gameObject.GetComponent<Button>().interactable = false;

		mpPlayScene_UI_Bottom.mpDralelorSlider.value = 0f;
		mpPlayScene_UI_Bottom.mpDralelorParticle.SetActive(false);
	}

	/// <summary>
	/// Mega variant of SetOnSkillButton: there is no roll and mId is untouched, but the same
	/// interactable guard applies and mega state 1 is shown.
	/// </summary>
	public void SetOnMegaStageSkillButton( bool bt ){

		if ( GetComponent<Button>().interactable == false ) {



			mpMegaSkillOnParticle.SetActive(false);
			mpMegaSkillOnParticle.SetActive(true);
			mpMegaSkillOnParticle.GetComponent<AutoSetActiceFalseObject>().AutoSetActive(0.6f);

			mpSkillImg.sprite = megacyonSkillState[1];
                        mpDralelorSkillSlider.GetComponent<Image>().sprite = megacyonSkillState[1];


			GetComponent<Button>().interactable = bt;
			mpDralelorSkillOnoff.sprite = mpDralelorSkillonoffImage[1];
			mpPlayScene_UI_Bottom.mpDralelorParticle.SetActive(true);
		}
	}

	/// <summary>
	/// Matches SetSkillOff except that the button and slider keep mega state 1 instead of the
	/// placeholder.
	/// </summary>
	public void SetSkillOff_MegaDralelor(){

		GameController.action.isMoving = true;
		GameController.action.useItem = false;

		mpSkillOffParticle.SetActive(false);
		mpSkillOffParticle.SetActive(true);
		mpSkillOffParticle.GetComponent<AutoSetActiceFalseObject>().AutoSetActive(0.6f);

		Debug.Log ("SetSkillOff");

		mpSkillImg.sprite = megacyonSkillState[1];
                mpDralelorSkillSlider.GetComponent<Image>().sprite = megacyonSkillState[1];

		mpDralelorSkillOnoff.sprite = mpDralelorSkillonoffImage[0];
		gameObject.GetComponent<Button>().interactable = false;

		mpPlayScene_UI_Bottom.mpDralelorSlider.value = 0f;
		mpPlayScene_UI_Bottom.mpDralelorParticle.SetActive(false);
	}
}
