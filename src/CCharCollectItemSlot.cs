/*
 * Shows one collection slot. SetItemCollect toggles the item image, picks the character's sprite
 * from EquipImages, and builds the displayed name from a character prefix followed by a word
 * chosen by slotnum. SetNew toggles the new mark.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;


public class CCharCollectItemSlot : MonoBehaviour {

	public Image mpItemActive;		//컬렉션 아이템 활성화 상태
	public int slotnum = 1;			//슬롯 번호, 1 ~ 4		기본값 1
	public GameObject mpNewPanel;	// new 마크
	public Sprite[] EquipImages;	// 컬렉션 이미지들
	public Text mpItemName;			// 컬렉션 이름
	
	/// <summary>
	/// 슬롯 인덱스 세팅
	/// </summary>
	public void SetItemIndex(int mIndex)
	{	
	}
	/// <summary>
	/// 해당 컬렉션 획득 설정, 캐릭터별 이미지와 슬롯별 이름 세팅
	/// </summary>
	public void SetItemCollect(bool set, int charId = 0)
	{
		// The sprite is still assigned when set is false, so it is already in place if the image
		// is shown later.
		mpItemActive.gameObject.SetActive(set);
		StringBuilder builder = new StringBuilder();
		// Ids 1002 to 1010 map to EquipImages index charId minus 1002, so the array needs nine
		// sprites. The default 0, or any other id, keeps the current sprite and adds no prefix.
		switch (charId)
		{
			case 1002:
				mpItemActive.sprite = EquipImages[0];
				builder.Append("크로 ");
				break;
			case 1003:
				mpItemActive.sprite = EquipImages[1];
				builder.Append("하니 ");
				break;
			case 1004:
				mpItemActive.sprite = EquipImages[2];
				builder.Append("볼트 ");
				break;
			case 1005:
				mpItemActive.sprite = EquipImages[3];
				builder.Append("매직 ");
				break;
			case 1006:
				mpItemActive.sprite = EquipImages[4];
				builder.Append("브레인 ");
				break;
			case 1007:
				mpItemActive.sprite = EquipImages[5];
				builder.Append("마루 ");
				break;
			case 1008:
				mpItemActive.sprite = EquipImages[6];
				builder.Append("나비 ");
				break;
			case 1009:
				mpItemActive.sprite = EquipImages[7];
				builder.Append("클로버 ");
				break;
			case 1010:
				mpItemActive.sprite = EquipImages[8];
				builder.Append("골드 ");
				break;
		}
		// Any slotnum outside 1 to 4 adds nothing. For example, charId 1004 with slotnum 2 uses
		// EquipImages[2] and the 1004 prefix followed by the slot 2 word.
		switch (slotnum)
		{
			case 1:
				builder.Append("가드");
				break;
			case 2:
				builder.Append("아머");
				break;
			case 3:
				builder.Append("악세");
				break;
			case 4:
				builder.Append("증표");
				break;
		}	
		mpItemName.text = builder.ToString();
		
	}
	public void SetNew(bool b)
	{
		mpNewPanel.SetActive(b);
	}
}
