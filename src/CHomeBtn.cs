/*
 * Shows or hides the home button object, and turns its Button component off or on so the button
 * can stay visible while ignoring clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHomeBtn : MonoBehaviour
{
    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void EnabledFalse()
    {
        this.gameObject.GetComponent<Button>().enabled = false;
    }

    public void EnabledTrue()
    {
        this.gameObject.GetComponent<Button>().enabled = true;
    }
}
