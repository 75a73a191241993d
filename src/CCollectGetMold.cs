using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flow: Create shows the gained piece. The first click goes to the dralelor or mega-dralelor check, the
/// second click goes to the skill or mega-stage panel, and the last step closes the mold and turns
/// the win buttons back on.
/// </summary>
public class CCollectGetMold : MonoBehaviour { // 받은 컬렉션을 띄워주는 mold


	public int getItemType;				//받은 컬렉션의 타입정보
	public GameObject mpGetCollectItemMold;
	public GameObject mpAllCollectPane;
	public GameObject mpDralelorSkillCollectPanel;
	public GameObject mpMegaStageOpenPanel;
	public Image mpGetItemTypeTitle;
	public Sprite[] mpGetItemTypeSprites;//[일반획득 0초월획득1]
	public Image mpGetItem;
	public Sprite[] mpGetItemSprite_Char;	//[크로이미지 0~우로스이미지 8]
	public Sprite[] mpGetItemSprite_Robot;	//[아톰/삼식이/로이미지 0~3]
	public GameObject mpAllCollectPanel;
	public Sprite[] mpCollectTextSprite;	//[사이온/메가사이온]
	public Image mpCollectTextImage;
	public Image mpCollectCharImage;
	public Image mpSkillImage;
	public Text mpGetSkillName;
	private int slot;
	private int charid;				//해당 컬렉션의 우주선ID(slot참조)
	public Text mpGetItemText;
	public int level;
	

	public void Create()
	{
		mpGetCollectItemMold.SetActive(true);
		StartCoroutine(SetGetCollection());
		
	}

	IEnumerator SetGetCollection() //getItemType에 따른 변화
	{
		StringBuilder strbimage = new StringBuilder();
		strbimage.Append("Images/Collection/charCollect/");
		// The image path is the folder plus the numeric type, e.g. 4037 gives
		// "Images/Collection/charCollect/4037".
		strbimage.Append(getItemType);

		// Types above 4036 are transcendent. Both click handlers use the same 4036 boundary, so
		// all three checks must change together.
		if (getItemType > 4036)	//초월컬렉션인경우에 초월 락화면 변경
		{
			mpGetItemTypeTitle.sprite = mpGetItemTypeSprites[1];
			
			// getItemType must be a key of mDICCollects. slot and charid are kept for the later
			// click steps.
			slot = CGamePlayerMgr.GetInst().mDICCollects[getItemType].slot;
			charid = CGamePlayerMgr.GetInst().mDICCollects[getItemType].characterId;
			mpGetItem.sprite = Resources.Load<Sprite>(strbimage.ToString());
			mpGetItemText.text = CGamePlayerMgr.GetInst().mDICCollects[getItemType].name;
			SoundController.Sound.CollectItemGet();
			// The type (2 transcendent, 1 normal), slot and character id are saved to PlayerPrefs
			// for screens that read them later.
			PlayerPrefs.SetInt("getcollect_type", 2);			// 초월컬렉션 타입 2
			PlayerPrefs.SetInt("getcollect_slot", slot);		// 컬렉 슬롯
			PlayerPrefs.SetInt("getcollect_charid", charid);	// 컬렉 우주선 ID
			// The mold can only be clicked after the 1.5 second wait has ended.
			yield return new WaitForSeconds(1.5f);
			mpGetCollectItemMold.GetComponent<Button>().interactable = true;

		}
		else  //초월컬렉션 아니면
		{
			mpGetItemTypeTitle.sprite = mpGetItemTypeSprites[0];

			slot = CGamePlayerMgr.GetInst().mDICCollects[getItemType].slot;
			charid = CGamePlayerMgr.GetInst().mDICCollects[getItemType].characterId;
			mpGetItem.sprite = Resources.Load<Sprite>(strbimage.ToString());

			mpGetItemText.text = CGamePlayerMgr.GetInst().mDICCollects[getItemType].name;
			PlayerPrefs.SetInt("getcollect_type", 1);			// 일반컬렉션 타입 1
			PlayerPrefs.SetInt("getcollect_slot", slot);
			PlayerPrefs.SetInt("getcollect_charid", charid);
			Debug.Log("cnt" + CGamePlayerMgr.GetInst().mDICCharInfo[charid].slotCnt);

			SoundController.Sound.CollectItemGet();
			yield return new WaitForSeconds(1.5f);
			mpGetCollectItemMold.GetComponent<Button>().interactable = true;
			
		}
	}

	IEnumerator Co_DralelorGetCollect(int charid) //모든컬렉트캐릭획득  //캐릭 사이온 보여주기
	{
		// The dralelor screen appears only when slotCnt is above 3. Otherwise the mold hides and the
		// win buttons come back straight away.
		if (CGamePlayerMgr.GetInst().mDICCharInfo[charid].slotCnt > 3) {
			mpAllCollectPanel.SetActive(true);
			mpGetCollectItemMold.SetActive(false);
			mpCollectTextImage.sprite = mpCollectTextSprite[0];

			SoundController.Sound.DralelorMakeEffectFx();
			SoundController.Sound.DralelorMakeEffectBG();
			StringBuilder strb = new StringBuilder("Images/Char/EquipChar/c");
			strb.Append(charid);
			// The character image sits at y 165 here and at y 5 on the mega-dralelor screen.
			mpCollectCharImage.transform.localPosition = new Vector3(mpCollectCharImage.transform.localPosition.x, 165f, 0);
			mpCollectCharImage.sprite = Resources.Load<Sprite>(strb.ToString());

			yield return new WaitForSeconds(1.5f);
			mpAllCollectPanel.GetComponent<Button>().interactable = true;
		}
		else 
		{
			mpGetCollectItemMold.SetActive(false);
			SetButtonOn();
		}
	}

	IEnumerator Co_DralelorSkillGet(int charid) //모든컬렉트
	{
		SoundController.Sound.DralelorMakeEffectFx();
		SoundController.Sound.DralelorMakeEffectBG();
		mpDralelorSkillCollectPanel.SetActive(true);
		mpAllCollectPanel.SetActive(false);
		mpSkillImage.sprite = Resources.Load<Sprite>("Images/Skill/c" + CGamePlayerMgr.GetInst().mDICCharInfo[charid].skill_id);
		mpGetSkillName.text = CGamePlayerMgr.GetInst().mDICSkillInfo[CGamePlayerMgr.GetInst().mDICCharInfo[charid].skill_id].name_dralelor;
		
		yield return new WaitForSeconds(1.5f);
		mpDralelorSkillCollectPanel.GetComponent<Button>().interactable = true;
	}

	IEnumerator Co_MegaDralelorGet() //메가사이온 획득
	{
		// This uses the charid stored by SetGetCollection and needs a robot slotCnt of at least
		// 10.
		if (CGamePlayerMgr.GetInst().mDICRobotInfo[charid].slotCnt >= 10) {
			SoundController.Sound.MegaDralelorMakeEffectFx();
			SoundController.Sound.DralelorMakeEffectBG();
			mpAllCollectPanel.SetActive(true);
			mpGetCollectItemMold.SetActive(false);

			mpCollectTextImage.sprite = mpCollectTextSprite[1];

			StringBuilder strb = new StringBuilder("Images/Char/EquipChar/c");
			strb.Append(charid);
			mpCollectCharImage.transform.localPosition = new Vector3(mpCollectCharImage.transform.localPosition.x, 5f, 0);
			mpCollectCharImage.sprite = Resources.Load<Sprite>(strb.ToString());

			yield return new WaitForSeconds(1.5f);
			mpAllCollectPanel.GetComponent<Button>().interactable = true;
		}
		else
		{
			mpGetCollectItemMold.SetActive(false);
			SetButtonOn();
		}

		
	}

	IEnumerator Co_GetMegaStageOpen()
	{
		mpMegaStageOpenPanel.SetActive(true);
		// The flag is saved before the 4 second wait, so it is stored even if the panel is closed
		// early.
		PlayerPrefs.SetInt("megastageopen", 1);
		yield return new WaitForSeconds(4.0f);
		// After the wait, the object is checked before the buttons are turned back on and the mold
		// is hidden.
		if (this.gameObject) {
			SetButtonOn();
			this.gameObject.SetActive(false);
		}
		
		//화면 넘어가고 다시 활성화
	}
	
	
	private void SetButtonOn()
	{
		WinUI.win.buttonActive();
	}


	public void OnClickBtn_mpGetCollectOn()
	{
		if (getItemType <= 4036)// 일반컬렉인 경우
		{
			StartCoroutine(Co_DralelorGetCollect(charid));
		}
		else
		{
			StartCoroutine(Co_MegaDralelorGet());
		}		
	}

	public void OnClickBtn_mpAllCollectOn() //모두다모아적고 메가사이온나옴
	{
		if (getItemType <= 4036)
		{
			StartCoroutine(Co_DralelorSkillGet(charid));
		}
		else
		{
			StartCoroutine(Co_GetMegaStageOpen());
		}				
	}

	public void OnClickBtn_mpDralelorSkillGetPanel()
	{
		SetButtonOn();
		this.gameObject.SetActive(false);
	}

	public void OnClickBtn_mpMegaStageOpenPanel()
	{
		SetButtonOn();
		this.gameObject.SetActive(false);
	}
}
