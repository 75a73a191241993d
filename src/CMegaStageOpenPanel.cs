/*
 * Plays the battle-win sound effect once, when this panel starts.
 */
using UnityEngine;

public class CMegaStageOpenPanel : MonoBehaviour {
    void Start()
    {
        SoundController.Sound.Battle_winFx();
    }
}
