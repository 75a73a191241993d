/*
 * Drives a ready-sequence object. Start shows the selected character's effect and plays the ready
 * sound 0.65 seconds later. DestoryObject starts the game and removes the object, and Missionup
 * starts the egg or block animation for mission type 2 or 3.
 */
using UnityEngine;

public class GameReadySet : MonoBehaviour {
	public GameObject egg;
	public GameObject block;

    public void DestoryObject()
    {
        GameController.action.EscapeTutorialCheck();
        GameController.action.GameStartSet();
        Destroy(this.gameObject);
    }

    void Start()
    {
        Setting();
        // Invoke finds Go by its name string, so renaming Go stops the sound without any compile
        // error.
        Invoke("Go", 0.65f);
    }

    void Setting()
    {
        GameController.action.CharacterEffectPopUP(
            CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
    }

    void Go()
    {
        SoundController.Sound.ReadyGo();
    }

    public void Missionup()
    {          
        int index = GameController.action.missionType;

        if (index == 2)
        {
            egg.GetComponent<Animator>().enabled = true;
        }

        if (index == 3)
        {
            block.GetComponent<Animator>().enabled = true;
        }
    }
}
