/*
 * On Start, plays the common win-star sound and then its WinStarSound3 variant.
 */
using UnityEngine;

public class WinStarSound3 : MonoBehaviour
{
    public WinStarSound3()
    {
    }

    private void Start()
    {
        SoundController.Sound.WinStarSound();
        SoundController.Sound.WinStarSound3();
    }
}
