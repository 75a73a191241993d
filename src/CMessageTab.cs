/*
 * Toggles a tab's two overlays: mpPanel marks the selected tab and mpNewPanel shows the
 * new-message badge.
 */
using UnityEngine.UI;
using UnityEngine;

public class CMessageTab : MonoBehaviour
{
    public Text mpText;

    public GameObject mpNewPanel;
    public GameObject mpPanel;

    public void SetColorOpen()
    {
        mpPanel.SetActive(true);

    }
    public void SetColorClose()
    {
        mpPanel.SetActive(false);
    }
    public void NewPanelOpen()
    {
        mpNewPanel.SetActive(true);

    }

    public void NewPanelClose()
    {
        mpNewPanel.SetActive(false);
    }

}
