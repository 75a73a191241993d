/*
 * On Start, plays the common win-star sound and then its WinStarSound2 variant.
 */
using UnityEngine;

public class WinStarSound2 : MonoBehaviour
{
    public WinStarSound2()
    {
    }

    private void Start()
    {
        SoundController.Sound.WinStarSound();
        SoundController.Sound.WinStarSound2();
    }
}
