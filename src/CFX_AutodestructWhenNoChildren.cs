using UnityEngine;

//Used to automatically destroy the GameObject after it's children are destroyed
public class CFX_AutodestructWhenNoChildren : MonoBehaviour {
    void Update ()
    {
        // Checked every frame, so an object enabled with no children is destroyed on its first
        // Update.
        if (transform.childCount == 0)
            GameObject.Destroy(gameObject);
    }
}
