/// <summary>
/// mEventType value of regular play, as IngameTutorialManager compares it (int, no cast). Declared
/// in the global namespace it is found before UnityEngine.EventType, which no file here uses.
/// </summary>
public static class EventType
{
    public const int Start = 0;
}
