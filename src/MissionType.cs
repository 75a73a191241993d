/// <summary>
/// GameController.missionType values: 0 escape gauge, 1 obstacle cells, 2 egg rescue,
/// 3 target blocks, 4 boss gauge.
/// </summary>
public enum MissionType
{
    BLOCK_MISSION = 3
}
