/*
 * Check mark on a day cell, shown and hidden by its owner through Open and Close.
 */
using UnityEngine;

public class CDayCheckIcon : MonoBehaviour {

    public void  Create () {
	}
	
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

}
