using UnityEngine;

//Used to automatically stop looped particle effect after a while
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    //Effect duration (in seconds)
    public float effectDuration = 2.5f;

    private float timer;

    /// <summary>
    /// Resetting here restarts the countdown every time the object is re-enabled, which allows
    /// pooled reuse.
    /// </summary>
    void OnEnable()
    {
        timer = effectDuration;
    }

    void Update()
    {
        // The timer > 0 guard makes the stop run once per enable. An effectDuration of zero or
        // less never stops the effect.
        if (timer > 0)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);

                //Disable translation
                CFX_Demo_Translate translate = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translate != null) translate.enabled = false;
            }
        }
    }
}
