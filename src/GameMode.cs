/// <summary>
/// CGamePlayerMgr.mGameMode values as SpawnController compares them (int, no cast). Every stage
/// and battle start writes 1, so AGAIN is 1. Not the same type as GameController.GameMode.
/// </summary>
public static class GameMode
{
    public const int AGAIN = 1;
}
