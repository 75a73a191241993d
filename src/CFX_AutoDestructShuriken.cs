using System.Collections.Generic;
using System.Collections;
using UnityEngine;

//Used to automatically destroy shuriken-based particle effects
//Destroy effect when all particles disapeared
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{

    //Instead of destroying the effect, set it inactive for reuse
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Disabling the GameObject stops its coroutines, so starting here again on enable keeps
        // the check running after a deactivate and reuse.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            // The check runs every 0.5 s, so removal lags the last particle by up to half a
            // second.
            yield return new WaitForSeconds(0.5f);
            // IsAlive(true) also counts child systems.
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if (OnlyDeactivate)
                    this.gameObject.SetActive(false);
                else
                    GameObject.Destroy(gameObject);
                // Ends the coroutine once the object is removed or hidden.
                break;
            }
        }
    }
}
