/*
 * Public hook that forwards a boss-attack trigger to the shared effect camera.
 */
using UnityEngine;

public class bossAttack : MonoBehaviour
{
    public bossAttack()
    {
    }

    public void BossAttack()
    {
        EffectCamera.effectcamera.BossAttack();
    }
}
