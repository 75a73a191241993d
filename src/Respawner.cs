/*
 * Keeps one scene-wide instance so any script can call the static Death method, which hides a
 * tank, waits, then reactivates it at a given position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Respawner : MonoBehaviour
{

    public static Respawner RespawnerObj;

    void Awake()
    {
        // Awake must run before any Death call, since Death reads this static reference.
        RespawnerObj = gameObject.GetComponent<Respawner>();
    }

    public static void Death(GameObject killObj, Vector3 position, float timeToWait)
    {
        RespawnerObj.StartCoroutine(RespawnerObj.RespawnRoutine(killObj, position, timeToWait));
    }

    /// <summary>
    /// This runs on the Respawner rather than on the tank because a coroutine stops when its own
    /// object is deactivated. Reactivating the tank makes Unity call OnEnable, and the explicit
    /// call below also refills health.
    /// </summary>
    IEnumerator RespawnRoutine(GameObject inputObj, Vector3 position, float timeToWait)
    {

        inputObj.SetActive(false);
        yield return new WaitForSeconds(timeToWait);
        inputObj.SetActive(true);
        inputObj.transform.position = position;
        TankHealth targetHealth = inputObj.GetComponent<TankHealth>();
        if (targetHealth != null)
        {
            targetHealth.OnEnable();
        }
    }
}
