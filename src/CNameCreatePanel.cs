/*
 * Shows or hides its own GameObject; Create has no body, so calling it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CNameCreatePanel : MonoBehaviour
{
    
    public void Create()
    {
       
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
