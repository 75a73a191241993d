/*
 * Gives the object a random local orientation once in Start, then moves it each frame along its
 * own local axis, scaled by speed per second.
 */
using UnityEngine;

//Used to demonstration purposes only
public class CFX_Demo_Translate : MonoBehaviour
{
    public Vector3 axis = Vector3.forward;
    public Vector3 rotation = Vector3.forward;
    public float speed = 30;
    public bool gravity;

    private Vector3 dir;

    void Start()
    {
        // Each random angle in [0, 360] is multiplied by the matching rotation component, so a
        // zero component leaves that axis at 0 degrees.
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
