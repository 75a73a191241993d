/*
 * Shows or hides its GameObject and separately enables or disables its Button component, so a
 * hidden button keeps its enabled flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSnsShareEventBtn : MonoBehaviour {

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void EnabledFalse()
	{
		gameObject.GetComponent<Button>().enabled = false;
	}

	public void EnabledTrue()
	{
        gameObject.GetComponent<Button>().enabled = true;
        }
}
