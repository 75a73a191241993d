/*
 * Shows or hides the lock object by toggling its active state.
 */
using UnityEngine;

public class CLock : MonoBehaviour
{
    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
