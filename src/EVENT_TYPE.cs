/// <summary>
/// CGamePlayerMgr.mEventType values as SpawnController compares them (int, no cast).
/// 0 is the normal stage, the same value as GameController.GameMode.STAGE.
/// </summary>
public static class EVENT_TYPE
{
    public const int Default = 0;
}
