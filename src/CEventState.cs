/// <summary>
/// CGamePlayerMgr.mEventType values as the in-game skill bar compares them (int, no cast). Same
/// order as GameController.GameMode: 0 stage, 1 event map stage, 2 interaction (mission) battle,
/// 3 rank battle, 4 mega stage (mEventType is set to 2 and 3 for the two battles in
/// NodeGameRoomSocketEmitter.2.cs and mpRankBattlePanel.cs; LoadingScene reads 0 to 4 the same way).
/// </summary>
public static class CEventState
{
    public const int NONE = 0;
    public const int NORMAL = 1;
    public const int INTERACTION = 2;
    public const int BATTLE = 3;
    public const int MEGASTAGE = 4;
}
