/*
 * Starts the play-scene UI: Create passes itself to the bottom mold before creating it, then calls
 * the shop mold's Create2. setGameController must run before Create, since the mold reads its
 * camera.
 */
using UnityEngine;

public class CScenePlayScene_UI : MonoBehaviour
{
    public GameController mpGameController;
    public CPlayScene_UI_BottomMold mpPlayScene_UI_BottomMold;
    public CShopMold mpShopMold;

    public void setGameController(GameController tpGameController)
    {
        mpGameController = tpGameController;
    }

    public void Create()
    {
        mpPlayScene_UI_BottomMold.SetScenePlayScene_UI(this);
        mpPlayScene_UI_BottomMold.Create();
        mpShopMold.Create2();
    }
}
