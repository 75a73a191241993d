// Stand-in for the object-pooling plug-in (PoolingSystem): the game only reaches it through
// src/PoolingSystemExtensions.cs. An object given back to the pool is deactivated; effects and
// sounds play on the object itself.
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
    public static void DestroyAPS(GameObject myObject)
    {
        myObject.SetActive(false);
    }

    public static void PlayEffect(GameObject particleEffect, int particlesAmount)
    {
        ParticleSystem tParticle = particleEffect.GetComponent<ParticleSystem>();
        if (tParticle != null)
        {
            tParticle.Play();
        }
    }

    public static void PlaySound(GameObject soundSource)
    {
        AudioSource tAudio = soundSource.GetComponent<AudioSource>();
        if (tAudio != null)
        {
            tAudio.Play();
        }
    }
}
