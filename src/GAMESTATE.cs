/// <summary>
/// GameController.GameState values. GameStartSet writes 0 for play and the battle end writes 2,
/// so GAMING is 0 and OVER is 2. 9 is the pre-game state and stays outside this list.
/// </summary>
public enum GAMESTATE
{
    GAMING = 0,
    PAUSE = 1,
    OVER = 2
}
