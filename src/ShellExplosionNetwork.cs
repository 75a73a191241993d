/*
 * A shell that deals no damage and disappears on its first trigger contact or after MaxLifeTime
 * seconds.
 */
using UnityEngine;

public class ShellExplosionNetwork : MonoBehaviour
{
    public float MaxLifeTime = 2f;

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, MaxLifeTime);
    }

    void OnTriggerEnter(Collider other)
    {
        Destroy(gameObject);
    }
}
