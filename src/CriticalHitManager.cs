/*
 * Shows a two-digit critical count as sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class CriticalHitManager : MonoBehaviour {

	public Image mpCriticalCnt;
	public Sprite[] num;
	public Image[] spNum;

	public void SetCritical(int cnt)
	{
		TimeSet(cnt);
	}

	void TimeSet(int time){

		int tTens = 0;
		int tOnes = 0;

		// For example, 47 gives tens 4 and ones 7, so num must hold a sprite for each digit 0 to 9
		// and cnt must stay within 0 to 99.
		tTens = time/10;
		tOnes = time%10;

		spNum[0].sprite = num[tTens];
		spNum[1].sprite = num[tOnes];

	}
}
