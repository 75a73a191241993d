/// <summary>
/// Mode values of the event map game and friend battles, used through (int) casts.
/// </summary>
public class GameDefinePF_Info
{
    /// <summary>
    /// Written to CGamePlayerMgr.mEventType: the event map game is mEventType 1
    /// (GameController.GameMode.EVENTSTAGE, CEventState.NORMAL).
    /// </summary>
    public enum eEventTypeName
    {
        EventMapGame = 1
    }

    /// <summary>
    /// Written to CGamePlayerMgr.mGameMode. The value can't be told from the code: every other
    /// start writes 1, and 1 is the mode in which SpawnController reshuffles a board with no move
    /// left (GameMode.AGAIN), so 1 keeps that branch reachable in event games too.
    /// </summary>
    public enum eSceneLoadMode
    {
        EventGame = 1
    }

    /// <summary>
    /// CMapEventMapInfoMold.mpStageMode: "0 : score , 1 : time".
    /// </summary>
    public enum eEventStageMode
    {
        EagleWing = 0,
        TimeAttack = 1
    }

    /// <summary>
    /// CGamePlayerMgr.mRankGameMode ("0 net coin, 1 net heart, 2 ranking") and
    /// NodeChatSocketEmitter.mpGameMode (0 = friend betting): the friend battle is 0.
    /// </summary>
    public enum eRankGameMode
    {
        FriendBattleMode = 0
    }
}
