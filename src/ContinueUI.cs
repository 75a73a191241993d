/*
 * On start, chooses the continue offer from Timer's gametype. Types 0 and 3 activate the first
 * image and one label; any other type activates the second image and the other label. The player's
 * cash points are shown as well. Neither image is ever deactivated here.
 */
using UnityEngine;
using ManagerSpace;
using UnityEngine.UI;

public class ContinueUI : MonoBehaviour {

	public Image title;
	public Sprite[] titleText;
	public GameObject[] continuImage;
	public Text mpAddText;
	public Text Cash;

	void Start () {
	
		int tInt = Timer.timer.gametype;

		if(tInt == 0 || tInt == 3){
			mpAddText.text = "제한시간 10초 추가";
			continuImage[0].SetActive(true);
		}else{
			mpAddText.text = "이동횟수 5회 추가";
			continuImage[1].SetActive(true);
		}

		Cash.text = CGamePlayerMgr.GetInst ().mLoginAns.result.info.cashPoint.ToString ();
	}
}
