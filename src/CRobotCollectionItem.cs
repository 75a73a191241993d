/*
 * Shows progress on a collection of parts: Create gives each slot an item id, adds up the slots'
 * counts, and shows the total on a slider, a text and a picture chosen by the total. The total is
 * passed to the set-effect panel when it opens. ShowTooltip and OnClick_TooltipClose share the
 * index field, so closing affects the slot opened last.
 */
using UnityEngine;
using UnityEngine.UI;

public class CRobotCollectionItem : MonoBehaviour {


	public Image mpRobotImage;
	public Text mpRobotName;
	public Text mpSliderValueText;
	private int robotExpNum;


	public Slider mpRobotExpSlider;

	public Image mpMegaDralelorImage;
	public Sprite[] mpMegaImage;

	private int mpRobotIndex;

	public setRobotCollectItem[] Collects;

	public CRobotCollectionEffect mpRobotSetEffectPanel;

	public CollectionTooltipMold mpCollectionTooltipMold;

	public int mpCollectCnt;

	public GameObject mpCollectionTutorial;
	public GameObject particle;

	public void Create()
	{
		mpCollectCnt = 0;
		
		mpRobotName.text = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_collectRobot[0].name;

		for(int i = 0; i < Collects.Length; i ++)
		{
			// Slots within the length of the collect table get consecutive ids from 4037, for
			// example slot 2 gets 4039; slots beyond it get 0.
			if(i < CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_collect.Length)
			{	
				Collects[i].SetRobotInedx(4037 + i);
				Collects[i].setRobotItem();
				
			}
			else
			{
				Collects[i].SetRobotInedx(0);
				Collects[i].setRobotItem();
			}

			mpCollectCnt += Collects[i].cnt;
			
		}

		// The slider's maximum is the number of slots, so a full collection fills it.
		mpRobotExpSlider.maxValue = Collects.Length;
		mpRobotExpSlider.value = mpCollectCnt;

		string sliderval = mpCollectCnt + "/" + Collects.Length;
		mpSliderValueText.text = sliderval;

		if(mpCollectCnt > 0)
		{
			// The image index equals the number of collected parts, so 3 parts show image 3.
			mpMegaDralelorImage.sprite = mpMegaImage[mpCollectCnt];
		}
		else
		{
			// With a total of 0, Random.Range(0, 0) returns 0, so image 0 shows.
			mpMegaDralelorImage.sprite = mpMegaImage[Random.Range(0, mpCollectCnt)];
		}
		mpMegaDralelorImage.SetNativeSize();
		
		// The tutorial opens only while the "tuto_megacyon" preference is still 0, its default
		// when unset.
		if(UnityEngine.PlayerPrefs.GetInt("tuto_megacyon", 0) == 0){
				
			mpCollectionTutorial.SetActive(true);
		}		
		
	}

	public void ReLoad()
	{
		Create();
	}

	public void OnClick_SetEffectOpen()
	{
		mpRobotSetEffectPanel.gameObject.SetActive(true);
		
		// The count has to be assigned before Create, because Create picks its branch from this
		// field.
		mpRobotSetEffectPanel.mpTextEffectIndex = mpCollectCnt;

		mpRobotSetEffectPanel.Create();
	}

	public void SetCollectionItemImage(int colindex)
	{
	}

	int index;
	public void ShowTooltip(int colIndex)
	{
		//콜렉션 툴팁으로 한번에 처리한다.
		index = colIndex - 4037;

		if(CGamePlayerMgr.GetInst().mDICPlayerCollects.ContainsKey(colIndex))
		{
			
			Collects[index].mpCollectionSelectionPanel.SetActive(true);
			string colName = Collects[index].itemName;
			string colDesc = "획득 완료";
			Sprite colIcon = Collects[index].isGetItem.GetComponent<Image>().sprite;
			// Subtracting 4036 gives slot plus one, matching the count-based image rule in Create:
			// id 4039 (slot 2) shows image 3.
			mpMegaDralelorImage.sprite = mpMegaImage[colIndex - 4036 ];
			mpMegaDralelorImage.SetNativeSize();
			mpCollectionTooltipMold.SetTooltip(colIndex, true, colName, colDesc, colIcon);
		}
		else
		{
			Debug.Log("노");
			Collects[index].mpCollectionSelectionPanel.SetActive(true);
			string colName = Collects[index].itemName;
			string colDesc = Collects[index].itemDesc;
			Sprite colIcon = Collects[index].isGetItem.GetComponent<Image>().sprite;
			mpCollectionTooltipMold.SetTooltip(colIndex, false, colName, colDesc, colIcon);
		}

	}

	public void OnClick_TooltipClose()
	{
		// Uses the slot stored by the most recent ShowTooltip call.
		Collects[index].mpCollectionSelectionPanel.SetActive(false);
		mpCollectionTooltipMold.gameObject.SetActive(false);
	}

}
