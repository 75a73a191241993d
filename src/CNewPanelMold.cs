/*
 * Shows or hides the assigned panel object from two button handlers.
 */
using UnityEngine;

public class CNewPanelMold : MonoBehaviour {

    public GameObject mpNewPanel;

    public void NewPanelOpen()
    {
        mpNewPanel.SetActive(true);
    }

    public void NewPanelClose()
    {
        mpNewPanel.SetActive(false);
    }

}
