/// <summary>
/// Rank battle types as eventStage.type holds them: escape 0, obstacle 1, egg 2, block 3.
/// </summary>
public class RANK
{
    public enum RankEnum
    {
        RANK_MODE_ESCAPE = 0
    }
}
