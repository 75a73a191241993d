// game.start.event / game.start.event.time answer
/// <summary>
/// The same answer as game.start.event.mega: status, reason, auth and result.info with hp, hpMax,
/// hpRefillTimeLeft and isNoChaEffect.
/// </summary>
[System.Serializable]
public class GameStartEventAns : GameStartMegaAns
{
}
