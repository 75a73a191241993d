/*
 * Holds the bottom bar inside a canvas. Create finds the child bar, links it back to this mold
 * before calling its Create, and then points the canvas at the game controller's main camera. Open
 * and Close show or hide it.
 */
using UnityEngine;

public class CPlayScene_UI_BottomMold : MonoBehaviour
{
    public CScenePlayScene_UI mpCScenePlayScene_UI;
    public CPlayScene_UI_Bottom mpPlayScene_UI_Bottom;

    public void Create()
    {
        mpPlayScene_UI_Bottom = gameObject.GetComponentInChildren<CPlayScene_UI_Bottom>();
        // This must come before the bar's Create, which reads the Dralelor slider through this
        // back-reference.
        mpPlayScene_UI_Bottom.SetPlayScene_UI_BottomMold(this);
        mpPlayScene_UI_Bottom.Create();

        // Needs SetScenePlayScene_UI to have run, and that object's game controller to be set.
        gameObject.GetComponent<Canvas>().worldCamera 
            = mpCScenePlayScene_UI.mpGameController.mpMainCamera;
    }

    public void Open()
    {    
        Timer.timer.state = true;
        gameObject.SetActive(true);
        GameController.action.isSkillControll = false;    
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetScenePlayScene_UI(CScenePlayScene_UI tpScenePlayScene_UI)
    {
        mpCScenePlayScene_UI = tpScenePlayScene_UI;
    }
}
