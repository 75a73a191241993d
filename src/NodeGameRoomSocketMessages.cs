/*
 * Message classes that JsonUtility fills from game-room and chat socket events. Each public field
 * is matched to a JSON key of exactly the same name, and a key missing from the data leaves the
 * field at its default (0 or null). RoomJoinOtherAns carries the host's stage values applied by
 * RoomJoinOther_on, and NetBattleGameSave holds the final result that NetBattleResultUI reads.
 */
using SocketIO;
using UnityEngine;

internal class RoomCreate_on
{
    public string id;
    public string nickName;
    public string room;
}

internal class RoomJoin_onAns
{
    public string id;
    public string nickName;
    public string room;
    public int gameMode;
    public int grade;
    public int rank;
    public int score;
    public int selectedCharacterId;
    public int isDralelor;
}

internal class RoomLeave_onAns
{
    public string id;
    public string nickName;
    public string room;
}

internal class RoomJoinOtherAns
{
    public string id;
    public string nickName;
    public string room;
    public int grade;
    public int rank;
    /// <summary>
    /// score is a string here, unlike the int in RoomJoin_onAns, and is passed on unchanged.
    /// </summary>
    public string score;
    public int selectedCharacterId;
    public int isDralelor;
    public int stage_id;
    public int stage_stage;
    public int stage_type;
    public int stage_time;
    public int stage_hp;
    public int stage_cnt;
    public int stage_gravity;
    public int stage_blockType;
    /// <summary>
    /// The stage skill arrives as a string, while the other stage values are ints.
    /// </summary>
    public string stage_skill;
    public int stage_moveBonus;
    public int stage_timeBonus;
    public int stage_timer;
}

internal class GameReadyAns
{
    public int gameMode;
    public string room;
}

internal class MsgBox
{
    public string reason;
    public string msg;
}

internal class GameSyncAns
{
    public string id;
    public string nickName;
    public int score;
    public int health;
    public int healthOther;
    public int isHelperOther;
    public int obstacleTypeOther;
    /// <summary>
    /// Compared against Timer.GameTime in GameSync_On to pull the local timer back.
    /// </summary>
    public int timer;
}

internal class GameStartNetworkAns
{
    public int hp;
    public int hpRefillTimeLeft;
}
public class NetBattleGameSave
{
	public int gameMode;
	/// <summary>
	/// Same "type,amount,name" layout that NetBattleResultUI.ItemSplit splits; empty means no item.
	/// </summary>
	public string item;
	public int coin;
	public int cashPoint;
	public int scoreChange;
	public int score;
	public int rank;
	public int grade;
	public int gradeChange;
	/// <summary>
	/// NetBattleResultUI reads 1 as a win, 0 as a draw and -1 as a loss.
	/// </summary>
	public int win;
}

internal class GameGoAns
{
    public int gameMode;
    public int room;
}
