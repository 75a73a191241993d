/*
 * Steps through a set of tutorial pages, showing one at a time. Each close method stores a seen
 * flag in PlayerPrefs before hiding the object.
 */
using UnityEngine;

public class CCollectionTutorialController : MonoBehaviour {

	public GameObject[] tutorials;
	public int currentPageNum = 0;

	public void Next()
	{
		currentPageNum++;
		Page(currentPageNum);
	}

	public void Close()													//메가사이온
	{
		// A value of 99 marks the mega-dralelor tutorial as seen. Close_char uses "tuto_dralelor" for the
		// character tutorial.
		PlayerPrefs.SetInt("tuto_megacyon", 99); //튜토리얼 봤다
		SoundController.Sound.Click();
		this.gameObject.SetActive(false);
	}
	public void Close_char()
	{
		PlayerPrefs.SetInt("tuto_dralelor", 99);
		SoundController.Sound.Click();
		this.gameObject.SetActive(false);
	}


	public void Page(int n)
	{
		for (int i = 0; i < tutorials.Length; i++)
		{
			tutorials[i].SetActive(false);
		}
		// All pages are hidden first, then the index is clamped. With three pages, Next from page
		// 2 asks for 3 and stays on 2. The array needs at least one page.
		if (n >= tutorials.Length-1)
		{
			currentPageNum = tutorials.Length-1;
			tutorials[currentPageNum].SetActive(true);
		}
		else if (n < 0)
		{
			currentPageNum = 0;
			tutorials[currentPageNum].SetActive(true);
		}
		else if(n >= 0)
		{
			tutorials[n].SetActive(true);
		}
	}
	public void ButtonClick()
	{
		SoundController.Sound.Click();
	}
}
