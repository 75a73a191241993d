/*
 * Public hook that plays the login-character animation sound through SoundController.
 */
using UnityEngine;

public class logincharSoundcontroller : MonoBehaviour
{
    public logincharSoundcontroller()
    {
    }

	public void LoginCharSound()
    {
        SoundController.Sound.LoginCharacterAni();
    }
}
