/*
 * Marker shown on the list slot of the currently selected character; Open and Close only toggle
 * its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCharMount : MonoBehaviour {

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

}
