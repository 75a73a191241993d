/*
 * On each enable, stops and clears every active particle system on this object and its children,
 * then restarts the same set one frame later.
 */
using UnityEngine;
using System.Collections;

//Used to reset particles lists
public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem system in systems)
            {
                system.Stop(true);
                system.Clear(true);
            }

        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        // Play runs on the next frame, not in the same frame as Stop and Clear.
        yield return null;

        foreach (ParticleSystem system in systems)
        {
           system.Play(true);
        }
    }
}
