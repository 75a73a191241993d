using System.Collections;
using UnityEngine;

/*
 * 맵 파일 형식 (Map text format)
 * A map is the TextAsset CBundleDataMgr.GetInst().mMapTextList[level - 1] (entry "<level>.txt"
 * of bundle assetbundle_0). Its text is split on '\t' and '\n' ('\r' may end a line):
 *
 *   tokens 0-63  the 64 cell codes, eight lines of eight: the first line is the top row (y = 7),
 *                the last line the bottom row (y = 0); x runs 0-7 left to right.
 *   token 64     mission type: 0 escape gauge (time), 1 obstacle cells (moves), 2 egg rescue
 *                (moves), 3 target blocks (time), 4 boss gauge (time)
 *   token 65     time limit in seconds (missions 0, 3, 4) or move count (missions 1, 2)
 *   token 66     gauge size (hp_time): escape gauge of mission 0, boss gauge of mission 4
 *   token 67     count (hp_egg): eggs of mission 2, target blocks of mission 3
 *   token 68     gravity 1-4: 1 pieces fall toward y = 0, 2 toward y = 7, 3 toward x = 0,
 *                4 toward x = 7
 *   token 69     target block colour 0-5 (mission 3)
 *   (the same fields, in the same order, as a mega stage area: type, time, hp, cnt, gravity,
 *   blockType)
 *
 * Cell code = CellType + 10 × CellEffect:
 *   0   no cell (a hole)
 *   1   plain cell
 *   2   obstacle cell, 1 hit      3   obstacle cell, 2 hits      4   box (no piece), 1 hit
 *   CellEffect 6 lock (the piece in it is locked until the lock is hit), 7 crystal (not broken
 *   by the neighbours, spreads when no crystal broke in a turn). For example 61 = locked plain
 *   cell, 72 = crystal over an obstacle.
 * Obstacle cells (CellType 2-4) are the obstacle mission's count (GameController.CellNotEmpty).
 *
 * Battles play the map of eventStage.stage with missionType 5 (online) or 6 (rank) and the
 * real kind in eventStage.type; a mega stage takes the area fields of areaList[0] (an area
 * gravity of 0 keeps the map's).
 */

/// <summary>
/// Builds the board from the map and holds the cell grids, indexed [x, y] (y = 0 bottom row).
/// A cell is a copy of Resources/Prefabs/Cell.prefab at the position of the piece above it.
/// </summary>
public class GribManager : MonoBehaviour
{
    public static GribManager cell;

    public CellObj[,] GribCellObj = new CellObj[8, 8];
    public GameObject[,] GribCell = new GameObject[8, 8];
    public int[,] Map = new int[8, 8];

    public int blockFlow = 1;
    public int blockType;
    public bool isBattleEgg;

    GameObject CellObject;

    // 이번 턴에 깨진 크리스탈이 있는지 (CrystalCellConquer)
    bool isCrystalBroken;

    void Awake()
    {
        cell = this;
        CellObject = Resources.Load<GameObject>("Prefabs/Cell");
    }

    /// <summary>
    /// Reads the map of level, builds the cells and the pieces, sets the mission values of
    /// GameController, Timer and the gravity, then opens the mission popup (MissionSetup).
    /// </summary>
    public IEnumerator GribMapCreate(int level)
    {
        GameController gc = GameController.action;
        string text = CBundleDataMgr.GetInst().mMapTextList[level - 1].ToString();
        string[] tokens = text.Split(new char[] { '\t', '\n' });

        int obstacles = 0;
        Transform board = gc.jewels.transform;
        for (int i = 0; i < 64; i++)
        {
            int x = i % 8;
            int y = 7 - i / 8;
            int code = int.Parse(tokens[i]);
            Map[x, y] = code;
            if (code == 0)
                continue;

            GameObject go = Instantiate<GameObject>(CellObject, board.parent);
            go.transform.localPosition = board.localPosition + new Vector3(x, y, 1);
            CellObj co = go.GetComponent<CellObj>();
            co.cell = new Cell();
            co.cell.CellPosition = new Vector2(x, y);
            co.cell.CellType = code % 10;
            co.cell.CellEffect = code / 10;
            if (co.cell.CellType > 1)
            {
                co.cell.CellCrushCount = co.cell.CellType == 3 ? 2 : 1;
                co.cell.isBox = co.cell.CellType == 4;
                obstacles++;
            }
            GribCell[x, y] = go;
            GribCellObj[x, y] = co;
        }

        gc.missionType = int.Parse(tokens[64]);
        gc.mission_time_moving = int.Parse(tokens[65]);
        gc.hp_time = int.Parse(tokens[66]);
        gc.hp_egg = int.Parse(tokens[67]);
        blockFlow = int.Parse(tokens[68]);
        blockType = int.Parse(tokens[69]);

        if (gc.inGameMode == (int)GameController.GameMode.MEGASTAGE)
        {
            GetStageMegaAns.EventStage.AreaList area = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0];
            gc.missionType = area.type;
            gc.mission_time_moving = area.time;
            gc.hp_time = area.hp;
            gc.hp_egg = area.cnt;
            if (area.gravity != 0)
                blockFlow = area.gravity;
            blockType = area.blockType;
        }

        gc.MissionBlockType = blockType;
        gc.hp_block = gc.hp_egg;
        gc.CellNotEmpty = obstacles;

        // 배틀: 미션은 5(온라인)/6(랭크), 실제 종류는 eventStage.type
        if (gc.inGameMode == (int)GameController.GameMode.BATTLE || gc.inGameMode == (int)GameController.GameMode.RANKBATTLE)
        {
            gc.missionType = gc.inGameMode == (int)GameController.GameMode.BATTLE ? 5 : 6;
            gc.battleIngameType = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type;
        }

        JewelSpawner.spawn.blockflow = blockFlow;
        if (SpawnController.spawnCon != null)
            SpawnController.spawnCon.blockflow = blockFlow;
        Timer.timer.gametype = gc.missionType;
        Timer.timer.GameTime = gc.mission_time_moving;
        Timer.timer.TimerTextReSetting();

        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (GribCellObj[x, y] == null || GribCellObj[x, y].cell.isBox)
                    continue;
                JewelObj jo = JewelSpawner.spawn.JewelInstantiate(x, y);
                jo.render.enabled = true;
            }
        }

        // 잠긴 칸은 그 안의 블록을 잠근다 (blockLockCollider).
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (GribCellObj[x, y] != null && GribCellObj[x, y].cell.CellEffect == (int)Cell.CellEffects.LOCK)
                    GribCell[x, y].transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        yield return new WaitForSeconds(0.5f);
        // 장착 스킬의 조준 패널 준비 (SkillController.Create, 스테이지 표의 랜덤 스킬 포함)
        SkillController.skillController.Create();
        gc.MissionSetup();
    }

    /// <summary>
    /// End of a turn: when crystal cells are on the board and none broke since the last turn,
    /// one plain cell beside a crystal turns to crystal.
    /// </summary>
    public void CrystalCellConquer()
    {
        if (isCrystalBroken)
        {
            isCrystalBroken = false;
            return;
        }
        System.Collections.Generic.List<CellObj> list = new System.Collections.Generic.List<CellObj>();
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (GribCellObj[x, y] == null || GribCellObj[x, y].cell.CellEffect != (int)Cell.CellEffects.DONTDESTROY)
                    continue;
                AddConquerable(list, x - 1, y);
                AddConquerable(list, x + 1, y);
                AddConquerable(list, x, y - 1);
                AddConquerable(list, x, y + 1);
            }
        }
        if (list.Count > 0)
            list[Random.Range(0, list.Count)].cell.CellEffect = (int)Cell.CellEffects.DONTDESTROY;
    }

    void AddConquerable(System.Collections.Generic.List<CellObj> list, int x, int y)
    {
        if (x < 0 || x > 7 || y < 0 || y > 7)
            return;
        CellObj c = GribCellObj[x, y];
        if (c != null && c.cell.CellEffect == 0 && !c.cell.isBox && !list.Contains(c))
            list.Add(c);
    }

    internal void CrystalBroken()
    {
        isCrystalBroken = true;
    }
}
