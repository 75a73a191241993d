/// <summary>
/// SpawnController counts a level above 200 with this mission type as a boss level, so NONE is
/// the boss-gauge mission, the one with no board target (4).
/// </summary>
public enum eMISSION_TYPE
{
    NONE = 4
}
