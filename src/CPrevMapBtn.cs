/*
 * Shows or hides the previous-map button, and separately turns its Button component off or on so
 * it ignores clicks while staying visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPrevMapBtn : MonoBehaviour
{
    //열기
    public void Open()
    {
        transform.gameObject.SetActive(true);
    }

    //닫기
    public void Close()
    {
        transform.gameObject.SetActive(false);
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
