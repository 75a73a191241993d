/*
 * Confirmation popup that shows the phone number entered in CEventData and, on OK, sends that
 * event data request and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDataChkPanel : CMold {
	public CEventData mpEventData;
	public Text mpPhone;


	public void OnClickbtn_DataOk()
	{
		mpEventData.OnEventDataSetReq();
		Close();
	}

	public override void Open()
	{
		mpPhone.text = mpEventData.mpPhone.text;
		gameObject.SetActive(true);
	}
}
