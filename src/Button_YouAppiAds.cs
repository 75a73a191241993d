/*
 * Toggles a loading panel, the sixth child of this transform, and makes the button non-interactive
 * while the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Button_YouAppiAds : MonoBehaviour
{
	public GameObject				LoadingPanel;
	
	// Use this for initialization
	
	void Start() 
	{
		// GetChild is zero-based, so the object needs at least six children or the lookup throws.
		LoadingPanel = transform.GetChild (5).gameObject;
	}
	
	public void SetLoadingPanel(bool check)
	{
		LoadingPanel = transform.GetChild (5).gameObject;
		
		if( LoadingPanel )
		{
			LoadingPanel.SetActive(check);
			
			// The button is disabled exactly while the panel is shown, and enabled when it is
			// hidden.
			GetComponent<Button>().interactable = !check;
		}
		else
		{
			LoadingPanel= this.gameObject.transform.GetChild(5).gameObject;
			LoadingPanel.SetActive(check);
			
			GetComponent<Button>().interactable = !check;
		}
	}
}
