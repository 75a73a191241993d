/*
 * Public hook that plays the warning sound through the shared SoundController.
 */
using UnityEngine;

public class WarningFrameSound : MonoBehaviour
{
    public WarningFrameSound()
    {
    }

    public void WarningSound()
    {
        SoundController.Sound.WarningSound();
    }
}
