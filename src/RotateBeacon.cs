/*
 * Spins the object around z at 50 degrees per second, frame-rate independent.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateBeacon : MonoBehaviour {

    void Update () {
        transform.Rotate(0f, 0f, 50 * Time.deltaTime); 
    }
}
