/*
 * Shows a tutorial one page at a time from the tutorials array through a static instance. Next and
 * Back move currentPageNum, and Page clamps it into range; Close also saves tutoType as finished.
 */
using UnityEngine;

public class ContorllerTutorial : MonoBehaviour
{
	/// <summary>
	/// This is set in Start, so it stays null until this object's Start has run.
	/// </summary>
	public static ContorllerTutorial controllerTutorial;

	public GameObject[] tutorials;

	public int currentPageNum;

	public string tutoType = string.Empty;

	void Start()
	{
		controllerTutorial = this;
	}

	public void Next()
	{
		currentPageNum++;
		Page (currentPageNum);
	}

	public void NextInvoke()
	{
		// Invoke looks Next up by its name, so renaming Next stops this from firing.
		Invoke ("Next", 2.5f);
	}

	public void Back()
	{
		SoundController.Sound.Click ();
		currentPageNum--;
		Page (currentPageNum);
	}

	public void Close()
	{
		// The value 99 is stored under the key held in tutoType.
		PlayerPrefs.SetInt (tutoType, 99);
		SoundController.Sound.Click ();
		GameController.action.SetUpPlayTutorial ();
		gameObject.SetActive(false);
	}
	public void MapClose()
	{
		gameObject.SetActive(false);
	}

	public void Page(int n)
	{
		for (int i = 0; i < tutorials.Length; i++) {
			tutorials [i].SetActive (false);
		}

		// With 5 pages, n = 4 or n = 7 shows page 4 and n = -1 shows page 0; every page is hidden
		// first, so exactly one page stays visible.
		if( n >=tutorials.Length-1 )
		{
			currentPageNum = tutorials.Length-1;
			tutorials [currentPageNum].SetActive (true);
		}
		else if( n < 0 )
		{
			currentPageNum = 0;
			tutorials [currentPageNum].SetActive (true);
		}
		else if( n>=0 )
		{
			tutorials [n].SetActive (true);
		}
	}

	public void ButtonClick() {
		SoundController.Sound.Click();
	}

	//[Temp UI] 버튼
	public void Btn_RandomSkill()
	{
		GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.OnClickBtn_Skill_InGame();
	}
}
