/*
 * Shows or hides this button, or turns only its Button component on and off while leaving it
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMapMoveBtn : MonoBehaviour
{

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
