/*
 * Destroys the parent GameObject, and with it this object.
 */
using UnityEngine;

public class unlockani : MonoBehaviour
{
    public void UnlockAni()
    {
        Destroy(transform.parent.gameObject);
    }
}
