/*
 * A tab marker whose open and close calls only show or hide mpPanel. mpText is not changed here.
 */
using UnityEngine;
using UnityEngine.UI;

public class CItemTab : MonoBehaviour
{
    public Text mpText;
    public GameObject mpPanel;

    public void SetColorOpen()
    {
        this.mpPanel.SetActive(true);

    }

    public void SetColorClose()
    {
        this.mpPanel.SetActive(false);
    }
}
