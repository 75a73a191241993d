/*
 * Shows the battle result from mBattleResultwin. A value of 0 shows mpWin[0] and -1 shows
 * mpWin[2], both with the game-over sound; 1 shows mpWin[1] with the clear effect. Any other value
 * leaves the image as it was and plays no sound. SetOffAni destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CsmpBattleGameOverImage : MonoBehaviour {

	public Image mpGameOverImage;

	public Sprite[] mpimage;
	public Sprite[] mpWin;

	public Image mpWinImage;

	public void SetImage(int i = 1){

		int winType = CGamePlayerMgr.GetInst ().mBattleResultwin;

		if ( winType == 0 ) {

			SoundController.Sound.GameOver ();

			mpWinImage.sprite = mpWin [0];


		} else if ( winType == 1 ) {

			mpWinImage.sprite = mpWin [1];

			SoundController.Sound.ClearEffect ();

		} else if ( winType == -1) {

			mpWinImage.sprite = mpWin [2];

			SoundController.Sound.GameOver ();
		}


		// i defaults to 1. Values other than 0 or 1 keep the current sprite, but SetNativeSize
		// still runs.
		if(i == 0)
			mpGameOverImage.sprite = mpimage[0];
		else if (i == 1)
			mpGameOverImage.sprite = mpimage[1];
		
		mpGameOverImage.SetNativeSize();
	}

	public void SetOffAni(){

		Destroy(gameObject);
	}
}
