/*
 * On Start, plays the common win-star sound and then its WinStarSound1 variant.
 */
using UnityEngine;

public class WinStarSound : MonoBehaviour
{
    public WinStarSound()
    {
    }

    private void Start()
    {
        SoundController.Sound.WinStarSound();
        SoundController.Sound.WinStarSound1();
    }
}
