using UnityEngine;

/// <summary>
/// Notice on the roulette screen, opened by MiniGame_Controller before a spin while the player has
/// no contact details saved: a won prize could not be delivered. The player may spin anyway or
/// go back.
/// </summary>
public class CWarningPanel : CMold {

    CMiniGame mpMiniGame;

    public void SetMiniGame(CMiniGame tpMiniGame)
    {
        mpMiniGame = tpMiniGame;
    }

    /// <summary>
    /// Starts hidden; the owner set by SetMiniGame is kept for the buttons.
    /// </summary>
    public void Create()
    {
        Close();
    }

    // 무시하고 진행 : 다음 요청부터 isIgnore = 1
    public void OnClickBtn_Ignore()
    {
        Close();
        mpMiniGame.mpMiniGame_Controller.mpIsIgnore = 1;
        mpMiniGame.mpMiniGame_Controller.OnRouletteDoReq();
    }

    public void OnClickBtn_Close()
    {
        Close();
    }
}
