using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CBetingItem : MonoBehaviour
{
	public Image mpBetItem;                 /// <summary> 비팅어템 동그라미 이미지   </summary>
	public Text mpBetName;                  /// <summary> 비팅어템 이름 텍스트   </summary>
	public string info_itemType = string.Empty;     /// <summary>  정보 어템타입   </summary>
	public string info_itemAmount = string.Empty;   /// <summary>  정보 어템양   </summary>
	public string info_itemName = string.Empty;     /// <summary>  정보 어템이름   </summary>

	/// <summary>
	/// 비팅타입 세팅
	/// </summary>
	/// <param name="type"></param>
	/// <param name="name"></param>
	/// <param name="amount"></param>
	public void BetingItemSet(string type, string name, int amount)
	{
		// Both balances are read from the stored login answer when the item is set up, so later
		// balance changes are not reflected until this method runs again.
		int tLeftCoin = CGamePlayerMgr.GetInst().mLoginAns.result.info.coin;
		int tLeftCash = CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint;

		// These three strings are kept so OnClick_Toggle can pass them to the room emitter; the
		// amount is kept as text.
		info_itemType = type;
		info_itemAmount = amount.ToString();
		info_itemName = name;

		StringBuilder tStrBForName = new StringBuilder();
		StringBuilder tStrBForNum = new StringBuilder();

		// The sprite path is this folder plus the type, e.g. "Images/Roulette/Gift/gt_coin".
		tStrBForName.Append("Images/Roulette/Gift/");
		// The label is name, amount and "개" joined with no spaces; amount 100 gives "<name>100개".
		tStrBForNum.Append(name);
		tStrBForNum.Append(amount);
		tStrBForNum.Append("개");

		// Types other than these two leave the sprite and label as they were.
		GetComponent<Toggle>().interactable = true;
		if (type.Equals("gt_cashPointFree"))
		{
			if (tLeftCash >= amount)//나한테 줄 수 있는 양인 경우만 비팅할 수 있어야한다.
			{
				GetComponent<Toggle>().interactable = true;
			}
			else
			{
				GetComponent<Toggle>().interactable = false;
			}
			tStrBForName.Append("gt_cashPointFree");
			mpBetItem.sprite = Resources.Load<Sprite>(tStrBForName.ToString());
			mpBetName.text = tStrBForNum.ToString();
		}
		else if (type.Equals("gt_coin"))
		{
			if (tLeftCoin >= amount)//나한테 줄 수 있는 양인 경우만 비팅할 수 있어야한다.
			{
				GetComponent<Toggle>().interactable = true;
			}
			else
			{
				GetComponent<Toggle>().interactable = false;
			}
			tStrBForName.Append("gt_coin");
			mpBetItem.sprite = Resources.Load<Sprite>(tStrBForName.ToString());
			mpBetName.text = tStrBForNum.ToString();
		}

		tStrBForName = null;
		tStrBForNum = null;

		SetInteractable(GetComponent<Toggle>().interactable);
	}

	/// <summary>
	/// 인터렉티브 세팅하는 함수. (true인 경우에만 비팅 가능. 상태변수를 off로 인터렉티브 하는 것을 막자)
	/// </summary>
	/// <param name="set"></param>
	public void SetInteractable(bool set)
	{
		// isOn is cleared first so a reused item never keeps an earlier selection.
		gameObject.GetComponent<Toggle>().isOn = false;
		gameObject.GetComponent<Toggle>().interactable = set;
	}

	/// <summary>
	/// 비팅아이템 토글 클릭.
	/// 정보저장해준다. 
	/// </summary>
	public void OnClick_Toggle()
	{
		SoundController.Sound.TabButtonClick();
		// The room's bet comes from the last item clicked.
		NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.roomInfo_itemType = info_itemType;
		NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.roomInfo_itemAmount = info_itemAmount;
		NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.roomInfo_itemName = info_itemName;
	}
}
