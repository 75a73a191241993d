/*
 * A local shell that removes itself after MaxLifeTime seconds or on its first trigger contact. On
 * contact it applies flat damage to tanks within ExplosionRadius and reports hits on networked
 * players to the server.
 */
using UnityEngine;

public class ShellExplosion : MonoBehaviour
{
    public LayerMask TankMask;
    public float MaxLifeTime = 2f;
    public float ExplosionRadius = 5f;
    float _damage = 0.3f;

    // Use this for initialization
    void Start ()
    {
        Destroy(gameObject, MaxLifeTime);
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on TankMask layers whose own object has a Rigidbody and a TankHealth are
        // damaged. Each takes the full 0.3, with no falloff by distance.
        Collider[] colliders = Physics.OverlapSphere(transform.position, ExplosionRadius, TankMask);

        for (int i = 0; i < colliders.Length; i++)
        {
            Rigidbody targetRigidbody = colliders[i].GetComponent<Rigidbody>();

            if (!targetRigidbody)
                continue;

            TankHealth targetHealth = targetRigidbody.GetComponent<TankHealth>();

            if (!targetHealth)
                continue;

            targetHealth.TakeDamage(_damage);
            // This is looked up on the collider's object. When it is present, the server is told
            // of the damage along with that player's Id.
            NetworkPlayerController networkPlayer = colliders[i].GetComponent<NetworkPlayerController>();

            if (networkPlayer != null)
            {
                SocketEmitter.SocketEmmiterObj.TakeDamageEmit(_damage, networkPlayer.Id);
            }
        }

        Destroy(gameObject);
    }
}
