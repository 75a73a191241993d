/*
 * Shows or hides its own GameObject; Create has no body.
 */
using UnityEngine;

public class CStartButton : MonoBehaviour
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
