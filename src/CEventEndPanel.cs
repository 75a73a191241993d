/*
 * Shows or hides the event-ended panel's game object.
 */
using UnityEngine;

public class CEventEndPanel : MonoBehaviour {

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

}
