/*
 * Shows the panel and tweens it to y = 0 over 0.6 seconds after a 0.1-second delay; Create has no
 * body.
 */
using UnityEngine;

public class CFirstConfirmPanel : MonoBehaviour
{
    public void Create()
    {
      
    }

    public void Open()
    {
        gameObject.SetActive(true);

        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 0.6f, "delay", 0.1f));
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
