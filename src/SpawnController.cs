/*
 * Refills an 8x8 grid in one of four directions chosen by blockflow. While DELAY is positive,
 * Update runs one pass per frame: it restarts the matching co_Drop coroutine, which asks each
 * jewel on a non-box cell with a non-zero Map value to take a new position, and then the matching
 * Spawn method creates jewels in empty cells past the last box or missing cell and animates them
 * in. Flags set from outside turn the next spawned jewel into a coupon or gravity power block. A
 * separate path waits, checks Supporter, and reshuffles the board by disabling ordinary jewels and
 * handing off to JewelSpawner.Respawn.
 */
using System.Collections;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    /// <summary>
    /// Singleton handle that Start sets to this instance; the reshuffle coroutines reset DELAY
    /// through it.
    /// </summary>
    public static SpawnController spawnCon;
    /// <summary>
    /// Copied from GribManager.cell.blockFlow in Start. Values 1 to 4 pick the drop and spawn
    /// direction; any other value makes DropAndSpawn do nothing.
    /// </summary>
    public int blockflow;
    /// <summary>
    /// Request flag: on a boss level, the next spawned jewel that the coupon branch did not take
    /// becomes a gravity block with power 4, and the flag is cleared, so one request yields one
    /// block.
    /// </summary>
    public bool isGravityChangeBlockGen = false;
    /// <summary>
    /// Set true once a gravity block has been spawned; nothing in this class sets it back.
    /// </summary>
    public bool isGravityBlock = false;
    /// <summary>
    /// Request flag: the next spawned jewel becomes a coupon block with power 6 and the flag is
    /// cleared. It is checked before the gravity flag, so if both are set the coupon takes that
    /// jewel and the gravity block goes to a later one in the same pass.
    /// </summary>
    public bool isCouponBlockGen = false;
    public bool isCouponBlock = false;
    public bool isHelperBlockGen = false;

    int currentLevel;
    /// <summary>
    /// Decided once in Start; gates gravity-block spawning.
    /// </summary>
    bool isBossLevel;

    /// <summary>
    /// Countdown that keeps Update's drop-and-spawn loop alive. It starts at 0.8 s so the loop runs
    /// from scene start, and each co_Drop sets it back to 0.4 in the same frame it was decremented.
    /// It therefore stays positive until something sets it to zero or below, as the reshuffle
    /// coroutines do.
    /// </summary>
    public float DELAY = .8f;
    public bool dropAndSpawn;
    /// <summary>
    /// Gates spawning in DropAndSpawn. co_Drop sets it true before its first yield, so even the
    /// first pass runs both drop and spawn. The reshuffle coroutines clear it.
    /// </summary>
    public bool isDropJewel;

    /// <summary>
    /// Cached so repeated waits reuse one object.
    /// </summary>
    private WaitForSeconds checknomoremoveWait = new WaitForSeconds(0.5f);
    private WaitForEndOfFrame waitforendFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Handles of the running drop coroutines, one per direction. DropN stops the previous one
    /// before starting a new one, so at most one per direction is tracked.
    /// </summary>
    private Coroutine Drop1_Co;
    private Coroutine Drop2_Co;
    private Coroutine Drop3_Co;
    private Coroutine Drop4_Co;

    EffectSpawner effect;
    /// <summary>
    /// While DELAY is positive, counts it down by the frame time and runs one drop-and-spawn pass.
    /// Once DELAY is zero or less, this does nothing.
    /// </summary>
    private void Update()
    {
        if (DELAY > 0)
        {
            DELAY -= Time.deltaTime;
            DropAndSpawn();
        }
    }

    void Start()
    {
        this.effect = EffectSpawner.effect;
        blockflow = GribManager.cell.blockFlow;
        isBossLevel = false;

        spawnCon = this;
        isGravityChangeBlockGen = false;

        // The level number comes from the login answer in the default event type, otherwise from
        // the event stage answer.
        if (CGamePlayerMgr.GetInst().mEventType == (EVENT_TYPE.Default))
        {
            currentLevel = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        }
        else
        {
            currentLevel = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage;
        }

        // Boss rule: every tenth level, or any level above 200 with mission type NONE. For
        // example, 30 is a boss level, and so is 205 with NONE; 205 with another mission is not,
        // unless the mega-stage check below applies.
        if (currentLevel % 10 == 0 || (currentLevel > 200 && GameController.action.missionType == (int)eMISSION_TYPE.NONE))
            isBossLevel = true;
        // A mega stage counts as a boss level whatever its number.
        if (EffectSpawner.effect.isMegaStage)
            isBossLevel = true;
    }

    /// <summary>
    /// Drop runs first. Because it sets isDropJewel synchronously, the spawn check right after it
    /// passes on every pass once a drop has run.
    /// </summary>
    void DropAndSpawn()
    {
        switch (blockflow)
        {
            case 1:
                Drop1();
                if(isDropJewel)
                    Spawn1();
                break;
            case 2:
                Drop2();
                if (isDropJewel)
                    Spawn2();
                break;
            case 3:
                Drop3();
                if (isDropJewel)
                    Spawn3();
                break;
            case 4:
                Drop4();
                if (isDropJewel)
                    Spawn4();
                break;
        }
    }

    void Drop()
    {
        if (blockflow == 1)
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                {
                    if (GribManager.cell.GribCellObj[j, i])
                    {
                        if (JewelSpawner.spawn.JewelGribScript[j, i])
                        {
                            if (GribManager.cell.Map[j, i] != 0)
                            {
                                JewelSpawner.spawn.JewelGribScript[j, i].getNewPosition1();
                            }
                        }
                    }
                }
        if (blockflow == 2)
            for (int i = 7; i >= 0; i--)
                for (int j = 7; j >= 0; j--)
                {
                    if (GribManager.cell.GribCellObj[i, j])
                    {
                        if (JewelSpawner.spawn.JewelGribScript[i, j])
                        {
                            if (GribManager.cell.Map[i, j] != 0)
                            {
                                JewelSpawner.spawn.JewelGribScript[i, j].getNewPosition2();
                            }
                        }
                    }
                }
        if (blockflow == 3)
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                {
                    if (GribManager.cell.GribCellObj[j, i])
                    {
                        if (JewelSpawner.spawn.JewelGribScript[j, i])
                        {
                            if (GribManager.cell.Map[j, i] != 0)
                            {
                                JewelSpawner.spawn.JewelGribScript[j, i].getNewPosition3();
                            }
                        }
                    }
                }
        if (blockflow == 4)
            for (int i = 7; i >= 0; i--)
                for (int j = 7; j >= 0; j--)
                {
                    if (GribManager.cell.GribCellObj[j, i])
                    {
                        if (JewelSpawner.spawn.JewelGribScript[j, i])
                        {
                            if (GribManager.cell.Map[j, i] != 0)
                            {
                                JewelSpawner.spawn.JewelGribScript[j, i].getNewPosition4();
                            }
                        }
                    }
                }
    }

    /// <summary>
    /// Stops the tracked drop coroutine for this direction, if any, and starts a fresh one.
    /// </summary>
    void Drop1()
    {
        if (Drop1_Co != null)
        {
            StopCoroutine(Drop1_Co);
            Drop1_Co = null;
        }
        Drop1_Co = StartCoroutine(co_Drop1());

    }

    /// <summary>
    /// Walks the grid with the second index changing fastest, both ascending. It calls
    /// getNewPosition1 on each jewel whose cell has a non-zero Map value and is not a box; jewels
    /// on boxes or zero Map cells are left alone. The whole walk runs before the first yield, so it
    /// finishes inside StartCoroutine.
    /// </summary>
    IEnumerator co_Drop1()
    {
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
            {
                if (GribManager.cell.GribCellObj[i, j])
                {
                    if (JewelSpawner.spawn.JewelGribScript[i, j])
                    {
                        if (GribManager.cell.Map[i, j] != 0 && !GribManager.cell.GribCellObj[i, j].cell.isBox)
                        {
                            JewelSpawner.spawn.JewelGribScript[i, j].getNewPosition1();
                        }
                    }
                }
            }
        // These run within the StartCoroutine call, so Update's current pass already sees
        // isDropJewel true and DELAY back at 0.4.
        isDropJewel = true;
        DELAY = 0.4f;

        yield return waitforendFrame;
        StopCoroutine(co_Drop1());
        // Clears the handle one frame later, so Drop1 finds nothing to stop unless it is called
        // again within that frame.
        Drop1_Co = null;

    }

    void Drop2()
    {
        if (Drop2_Co != null)
        {
            StopCoroutine(Drop2_Co);
            Drop2_Co = null;
        }
        Drop2_Co = StartCoroutine(co_Drop2());
    }

    /// <summary>
    /// Same as co_Drop1, but walks both indices from 7 down to 0 and calls getNewPosition2.
    /// </summary>
    IEnumerator co_Drop2()
    {
        for (int i = 7; i >= 0; i--)
            for (int j = 7; j >= 0; j--)
            {
                if (GribManager.cell.GribCellObj[i, j])
                {
                    if (JewelSpawner.spawn.JewelGribScript[i, j])
                    {
                        if (GribManager.cell.Map[i, j] != 0 && !GribManager.cell.GribCellObj[i, j].cell.isBox)
                        {
                            JewelSpawner.spawn.JewelGribScript[i, j].getNewPosition2();
                        }
                    }
                }
            }
        isDropJewel = true;
        DELAY = 0.4f;

        yield return waitforendFrame;
        StopCoroutine(co_Drop2());
        Drop2_Co = null;
    }

    void Drop3()
    {
        if (Drop3_Co != null)
        {
            StopCoroutine(Drop3_Co);
            Drop3_Co = null;
        }
        Drop3_Co = StartCoroutine(co_Drop3());
    }

    /// <summary>
    /// Walks cells as [j, i], so the first index changes fastest, ascending, and calls
    /// getNewPosition3.
    /// </summary>
    IEnumerator co_Drop3()
    {
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
            {
                if (GribManager.cell.GribCellObj[j, i])
                {
                    if (JewelSpawner.spawn.JewelGribScript[j, i])
                    {
                        if (GribManager.cell.Map[j, i] != 0 && !GribManager.cell.GribCellObj[j, i].cell.isBox)
                        {
                            JewelSpawner.spawn.JewelGribScript[j, i].getNewPosition3();
                        }
                    }
                }
            }
        isDropJewel = true;
        DELAY = 0.4f;

        yield return waitforendFrame;
        StopCoroutine(co_Drop3());
        Drop3_Co = null;
    }

    void Drop4()
    {
        if (Drop4_Co != null)
        {
            StopCoroutine(Drop4_Co);
            Drop4_Co = null;
        }
        Drop4_Co = StartCoroutine(co_Drop4());
    }

    /// <summary>
    /// Walks [j, i] from 7 down with the first index changing fastest, and calls getNewPosition4.
    /// </summary>
    IEnumerator co_Drop4()
    {
        for (int i = 7; i >= 0; i--)
            for (int j = 7; j >= 0; j--)
            {
                if (GribManager.cell.GribCellObj[j, i])
                {
                    if (JewelSpawner.spawn.JewelGribScript[j, i])
                    {
                        if (GribManager.cell.Map[j, i] != 0 && !GribManager.cell.GribCellObj[j, i].cell.isBox)
                        {
                            JewelSpawner.spawn.JewelGribScript[j, i].getNewPosition4();
                        }
                    }
                }
            }
        isDropJewel = true;
        DELAY = 0.4f;

        yield return waitforendFrame;
        StopCoroutine(co_Drop4());
        Drop4_Co = null;
    }

    public void TEST() {
        GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.helperSlider.value = 0.0f;
    }

    /// <summary>
    /// Fills the empty cells of each line i along the second index, beyond its last obstacle.
    /// JewelLocal counts the jewels each line has received, so new ones stack off-board at y 10,
    /// 11, 12 and so on. IEDrop1 then animates each one to its cell.
    /// </summary>
    void Spawn1()
    {
        int[] JewelLocal = new int[8];
        for (int i = 0; i < 8; i++)
        {
            int boxReset = 0;
            // boxReset ends as one past the highest k that holds a box or no cell object. For
            // example, boxes at k 2 and 5 give 6, so only j 6 and 7 can be filled; an obstacle at
            // k 7 gives 8, and nothing is filled.
            for (int k = 0; k < 8; k++)
            {
                if (GribManager.cell.GribCellObj[i, k] != null)
                {
                    if (GribManager.cell.GribCellObj[i, k].cell.isBox)
                    {
                        boxReset = k + 1;
                    }
                }
                if (GribManager.cell.GribCellObj[i, k] == null)
                    boxReset = k + 1;
            }
            for (int j = boxReset; j < 8; j++)
            {
                if (GribManager.cell.GribCellObj[i, j] != null && !GribManager.cell.GribCellObj[i, j].cell.isBox)
                {
                    // Only cells with no jewel get a new one.
                    if (JewelSpawner.spawn.JewelGribScript[i, j] == null)
                    {
                        // Allows at most one special conversion per new jewel.
                        bool isItemBlock = true;
                        JewelObj newJewel = JewelSpawner.spawn.JewelInstantiate(i, j);
                        Transform trans = newJewel.transform;
                        if (!isHelperBlockGen)
                        {
                            if (isItemBlock && effect.CroCount >= 60 && !GameController.action.isGameSet)
                            {
                            }
                        }
                        //파워쿠폰 활성화시 파워쿠폰을 생성함
                        if (isItemBlock && isCouponBlockGen)
                        {
                            newJewel.jewel.JewelPower = 6;
                            newJewel.isJewelPower = true;
                            effect.CouponBlock(newJewel.gameObject);
                            isItemBlock = false;
                            isCouponBlock = true;
                            isCouponBlockGen = false;
                        }
                        // Gravity blocks only on boss levels, and only when the coupon branch did
                        // not take this jewel.
                        if (isItemBlock && isBossLevel && isGravityChangeBlockGen)
                        {
                            newJewel.jewel.JewelPower = 4;
                            newJewel.isJewelPower = true;
                            EffectSpawner.effect.GravityBlock(newJewel.gameObject);
                            isItemBlock = false;
                            isGravityBlock = true;
                            isGravityChangeBlockGen = false;
                        }
                        // Keeps x and places the jewel above the board by its order in this line,
                        // so jewels in the same line do not overlap while falling.
                        trans.localPosition = new Vector3(trans.localPosition.x, 10 + JewelLocal[i]);
                        JewelLocal[i]++;
                        StartCoroutine(Ulti.IEDrop1(newJewel.gameObject, new Vector2(i, j), GameController.DROP_SPEED));
                        newJewel.render.enabled = true;
                    }
                }
            }
        }
        // Runs another drop pass right after spawning, which restarts co_Drop1 and resets DELAY.
        Drop1();

    }

    /// <summary>
    /// Mirror of Spawn1: fills each line i from below its lowest obstacle down to 0. New jewels
    /// stack at y -1, -2, -3 and so on before IEDrop2 moves them in.
    /// </summary>
    void Spawn2()
    {
        int[] JewelLocal = new int[8];
        for (int i = 0; i < 8; i++)
        {
            int boxReset = 7;
            // Scanning downward, the last assignment comes from the lowest obstacle, so boxReset
            // becomes its index minus one. An obstacle at k 0 gives -1, and the fill loop does not
            // run. With no obstacle, boxReset stays 7.
            for (int k = 7; k >= 0; k--)
            {
                if (GribManager.cell.GribCellObj[i, k] != null)
                {
                    if (GribManager.cell.GribCellObj[i, k].cell.isBox)
                    {
                        boxReset = k - 1;
                    }
                }
                if(GribManager.cell.GribCellObj[i, k] == null)
                    boxReset = k - 1;
            }
            for (int j = boxReset; j >= 0; j--)
            {
                if (GribManager.cell.GribCellObj[i, j] != null && JewelSpawner.spawn.JewelGribScript[i, j] == null && !GribManager.cell.GribCellObj[i, j].cell.isBox)
                {
                    bool isItemBlock = true;
                    JewelObj newJewel = JewelSpawner.spawn.JewelInstantiate(i, j);
                    Transform trans = newJewel.transform;
                    if (!isHelperBlockGen)
                    {
                        if (isItemBlock && effect.CroCount >= 60 && !GameController.action.isGameSet)
                        {
                        }
                    }
                    //파워쿠폰 활성화시 파워쿠폰을 생성함
                    if (isItemBlock && isCouponBlockGen)
                    {
                        newJewel.jewel.JewelPower = 6;
                        newJewel.isJewelPower = true;
                        effect.CouponBlock(newJewel.gameObject);
                        isItemBlock = false;
                        isCouponBlock = true;
                        isCouponBlockGen = false;
                    }
                    if (isItemBlock && isBossLevel && isGravityChangeBlockGen)
                    {
                        newJewel.jewel.JewelPower = 4;
                        newJewel.isJewelPower = true;
                        EffectSpawner.effect.GravityBlock(newJewel.gameObject);
                        isItemBlock = false;
                        isGravityBlock = true;
                        isGravityChangeBlockGen = false;
                    }
                    // First jewel in a line starts at y -1, the second at -2.
                    trans.localPosition = new Vector3(trans.localPosition.x, -1 - JewelLocal[i]);
                    JewelLocal[i]++;
                    StartCoroutine(Ulti.IEDrop2(newJewel.gameObject, new Vector2(i, j), GameController.DROP_SPEED));
                    newJewel.render.enabled = true;
                }
            }
        }
        Drop2();
    }

    /// <summary>
    /// Same as Spawn1 with the indices swapped: line i is [k, i], and the fill runs along the first
    /// index past the highest obstacle. New jewels start at x 10, 11 and so on for IEDrop3. No
    /// Drop3 call follows here; the next Update pass makes it while DELAY is positive.
    /// </summary>
    void Spawn3()
    {
        int[] JewelLocal = new int[8];
        for (int i = 0; i < 8; i++)
        {
            int boxReset = 0;
            for (int k = 0; k < 8; k++)
            {
                if (GribManager.cell.GribCellObj[k, i] != null)
                {
                    if (GribManager.cell.GribCellObj[k, i].cell.isBox)
                    {
                        boxReset = k + 1;
                    }
                }
                if (GribManager.cell.GribCellObj[k, i] == null)
                    boxReset = k + 1;
            }
            for (int j = boxReset; j < 8; j++)
            {
                if (GribManager.cell.GribCellObj[j, i] != null && JewelSpawner.spawn.JewelGribScript[j, i] == null && !GribManager.cell.GribCellObj[j, i].cell.isBox)
                {
                    bool isItemBlock = true;
                    JewelObj newJewel = JewelSpawner.spawn.JewelInstantiate(j, i);
                    Transform trans = newJewel.transform;
                    if (!isHelperBlockGen)
                    {
                        if (isItemBlock && effect.CroCount >= 60 && !GameController.action.isGameSet)
                        {
                        }
                    }
                    //파워쿠폰 활성화시 파워쿠폰을 생성함
                    if (isItemBlock && isCouponBlockGen)
                    {
                        newJewel.jewel.JewelPower = 6;
                        newJewel.isJewelPower = true;
                        effect.CouponBlock(newJewel.gameObject);
                        isItemBlock = false;
                        isCouponBlock = true;
                        isCouponBlockGen = false;
                    }
                    if (isItemBlock && isBossLevel && isGravityChangeBlockGen)
                    {
                        newJewel.jewel.JewelPower = 4;
                        newJewel.isJewelPower = true;
                        EffectSpawner.effect.GravityBlock(newJewel.gameObject);
                        isItemBlock = false;
                        isGravityBlock = true;
                        isGravityChangeBlockGen = false;
                    }

                    // Keeps y and offsets x by this line's count, starting at 10.
                    trans.localPosition = new Vector3(JewelLocal[i] + 10, trans.localPosition.y);
                    JewelLocal[i]++;
                    StartCoroutine(Ulti.IEDrop3(newJewel.gameObject, new Vector2(j, i), GameController.DROP_SPEED));
                    newJewel.render.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Same as Spawn2 with the indices swapped: fills along the first index below the lowest
    /// obstacle. No Drop4 call follows here.
    /// </summary>
    void Spawn4()
    {
        int[] JewelLocal = new int[8];
        for (int i = 0; i < 8; i++)
        {
            int boxReset = 7;
            for (int k = 7; k >= 0; k--)
            {
                if (GribManager.cell.GribCellObj[k, i] != null)
                {
                    if (GribManager.cell.GribCellObj[k, i].cell.isBox)
                    {
                        boxReset = k - 1;
                    }
                }
                if (GribManager.cell.GribCellObj[k, i] == null)
                    boxReset = k - 1;
            }
            for (int j = boxReset; j >= 0; j--)
            {
                if (GribManager.cell.GribCellObj[j, i] != null && JewelSpawner.spawn.JewelGribScript[j, i] == null && !GribManager.cell.GribCellObj[j, i].cell.isBox)
                {
                    bool isItemBlock = true;
                    JewelObj newJewel = JewelSpawner.spawn.JewelInstantiate(j, i);
                    Transform trans = newJewel.transform;
                    if (!isHelperBlockGen)
                    {
                        if (isItemBlock && effect.CroCount >= 60 && !GameController.action.isGameSet)
                        {
                        }
                    }
                    //파워쿠폰 활성화시 파워쿠폰을 생성함
                    if (isItemBlock && isCouponBlockGen)
                    {
                        newJewel.jewel.JewelPower = 6;
                        newJewel.isJewelPower = true;
                        effect.CouponBlock(newJewel.gameObject);
                        isItemBlock = false;
                        isCouponBlock = true;
                        isCouponBlockGen = false;
                    }
                    if (isItemBlock && isBossLevel && isGravityChangeBlockGen)
                    {
                        newJewel.jewel.JewelPower = 4;
                        newJewel.isJewelPower = true;
                        EffectSpawner.effect.GravityBlock(newJewel.gameObject);
                        isItemBlock = false;
                        isGravityBlock = true;
                        isGravityChangeBlockGen = false;
                    }

                    // JewelLocal counts down in this method, so the first three jewels in a line
                    // start at x -2, -3 and -4.
                    trans.localPosition = new Vector3(JewelLocal[i] - 2, trans.localPosition.y);
                    JewelLocal[i]--;
                    StartCoroutine(Ulti.IEDrop4(newJewel.gameObject, new Vector2(j, i), GameController.DROP_SPEED));
                    newJewel.render.enabled = true;
                }
            }
        }
    }


    /// <summary>
    /// After 0.5 s, starts a reshuffle only when Supporter.sp.isNoMoreMove() returns false and the
    /// game mode is AGAIN; otherwise it ends with no effect.
    /// </summary>
    IEnumerator checkNomoremove()
    {
        yield return checknomoremoveWait;
        if (!Supporter.sp.isNoMoreMove() && CGamePlayerMgr.GetInst().mGameMode == GameMode.AGAIN)
        {
            // NoSelect is turned on before the reshuffle coroutine starts.
            Timer.timer.NoSelect.SetActive(true);
            StartCoroutine(ReSpawnGrib());
        }
    }

    /// <summary>
    /// Public entry for the delayed check; each call starts its own coroutine.
    /// </summary>
    public void StartCheckNomoreMove()
    {
        StartCoroutine(checkNomoremove());
    }

    /// <summary>
    /// Reshuffle: it stops the Update loop, blocks spawning, and disables each jewel that is not a
    /// power jewel and has a JewelType below 7. After 0.7 s it starts JewelSpawner.Respawn. Power
    /// jewels and jewels of type 7 and up stay on the board.
    /// </summary>
    IEnumerator ReSpawnGrib()
    {
        Timer.timer.Nomove.SetActive(true);
        // With DELAY at 0, Update runs no drop or spawn pass until DELAY is raised again.
        spawnCon.DELAY = 0f;
        // Keeps spawning off until a later co_Drop sets this again.
        isDropJewel = false;
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (JewelSpawner.spawn.JewelGribScript[i, j] != null)
                {
                    if (!JewelSpawner.spawn.JewelGribScript[i, j].isJewelPower && JewelSpawner.spawn.JewelGribScript[i, j].jewel.JewelType < 7)
                        JewelSpawner.spawn.JewelGribScript[i, j].JewelDisable();
                }
            }
        }
        SoundController.Sound.Shuffle();
        // Leaves 0.7 s between the disables and sound and the start of Respawn.
        yield return new WaitForSeconds(0.7f);

        StartCoroutine(JewelSpawner.spawn.Respawn());
    }
    /// <summary>
    /// Same reshuffle as ReSpawnGrib, without turning on Nomove.
    /// </summary>
    IEnumerator MegaStage_NextStepReSpawn()
    {
        spawnCon.DELAY = 0f;
        isDropJewel = false;

        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
            {
                if (JewelSpawner.spawn.JewelGribScript[i, j] != null)
                {
                    if (!JewelSpawner.spawn.JewelGribScript[i, j].isJewelPower && JewelSpawner.spawn.JewelGribScript[i, j].jewel.JewelType < 7)
                        JewelSpawner.spawn.JewelGribScript[i, j].JewelDisable();
                }
            }
        SoundController.Sound.Shuffle();
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(JewelSpawner.spawn.Respawn());
    }

    void BonusPower()
    {
        if (GameController.action.isAddPower)
        {
            GameController.action.isAddPower = false;
        }
    }


    void ShowStar()
    {
        if (GameController.action.isShowStar)
        {
            GameController.action.ShowStar();
            GameController.action.isShowStar = false;
            GameController.action.isStar = true;
        }
    }

    /// <summary>
    /// Starts the reshuffle directly, skipping the 0.5 s wait and the move check, after turning on
    /// NoSelect.
    /// </summary>
    public void TestReSpawn() {
        Timer.timer.NoSelect.SetActive(true);
        StartCoroutine(ReSpawnGrib());
    }

    /// <summary>
    /// Public entry that starts the mega-stage reshuffle.
    /// </summary>
    public void MegaStagNextStepShuffle()
    {
        StartCoroutine(MegaStage_NextStepReSpawn());
    }
}
