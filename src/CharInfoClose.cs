/*
 * Hides the GameObject this component sits on when Close is called.
 */
using UnityEngine;

public class CharInfoClose : MonoBehaviour {
    public void Close()
    {
        transform.gameObject.SetActive(false);
    }
}
