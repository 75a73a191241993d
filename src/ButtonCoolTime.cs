/*
 * Disables the attached Button for 1.5 seconds, then re-enables it through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCoolTime : MonoBehaviour
{
	UnityEngine.UI.Button button;
	
	// Use this for initialization
	void Start ()
	{
		// Cached in Start, and both cool-down methods rely on it being set.
		button = GetComponent<UnityEngine.UI.Button>();
	}
	
	public void ButtonCoolTimeOff()
	{
		button.interactable = false;
		Invoke ("ButtonCoolTimeOn", 1.5f);
	}
	
	public void ButtonCoolTimeOn()
	{
		button.interactable = true;
	}

}
