/// <summary>
/// Event type written to CGamePlayerMgr.mEventType when a stage starts; EVENT_NONE is the normal
/// stage (mEventType 0 everywhere else).
/// </summary>
public enum EPFEventType
{
    EVENT_NONE = 0
}
