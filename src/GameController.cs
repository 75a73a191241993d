/*
 * Runs one play scene of a block-matching game: the setup, the touch input, the chain scoring, the
 * skills and the battle syncing. Awake publishes the instance through the static action field.
 * Start reads the mode and stage data from CGamePlayerMgr, starts the grid build and configures
 * the mission UI. Each frame, Update feeds touches to JewelSelecter. A drag swaps neighbours
 * through Moving and SwapJewelPosition; a release runs a chain coroutine that counts the selected
 * jewels, destroys them and applies mission damage by chain size. Skills enter through the
 * SkillUse family and later decrement the same per-mode count dictionary they checked. Most
 * coordination runs through public flags such as useItem, isMoving, GameState and missionType, so
 * the order in which they are set matters.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// Values line up with CGamePlayerMgr.mEventType, which Start copies into inGameMode. The skill
    /// coroutines test mEventType against 0, 1 and 4 directly, which are STAGE, EVENTSTAGE and
    /// MEGASTAGE here; any other value falls to the battle dictionaries.
    /// </summary>
    public enum GameMode { STAGE = 0, EVENTSTAGE, BATTLE, RANKBATTLE, MEGASTAGE };
    /// <summary>
    /// Plain integer constants whose values 0, 1 and 4 match the GameMode members STAGE, EVENTSTAGE
    /// and MEGASTAGE.
    /// </summary>
    public static class EVENTTYPE { public const int NORMAL = 0, EVENT_SPACE = 1, MEGASTAGE = 4; }

    /// <summary>
    /// INGAME MODE FLAG
    /// </summary>
    public int inGameMode = 0;

    /// <summary>
    /// Static, so the value is shared by every GameController and outlives the scene instance.
    /// </summary>
    public static float DROP_SPEED = 29;
    /// <summary>
    /// DropJewelInvoke copies this into drop.DELAY each time a refill starts. RoverSkill_Coroutine
    /// and MegacyonSkillShot_Coroutine raise it to 1.5, and because the field is static that value
    /// stays in force for later refills and later scenes.
    /// </summary>
    public static float DROP_DELAY = 0.8f;
    /// <summary>
    /// Length in seconds of the fever combo window. Update counts combotime down from this while
    /// isComboTime is set, and ComboCheck resets it to this value on every counted chain.
    /// </summary>
    public static float COMBO_DELAY = 3;

    /// <summary>
    /// Compared with CGamePlayerMgr.BattleGameMode. RANKBOT routes damage through the local bot
    /// (SetAttackSync_Bot, SetDamageSync_Bot). RANKNET routes it through the room socket
    /// (SetAttackSync).
    /// </summary>
    public enum BattleGameMode { RANKBOT = 0, RANKNET, BATTLEVS1, BATTLEVS2, BATTLEVS3 };
    // 방해물 1
    // 에그 2
    // 지정블록 3
    /// <summary>
    /// INGAME BATTLE MODE FLAG  
    /// 0 GUEST 내정보
    /// 1 상대정보
    /// </summary>
    public int inGameBattleMode = 0;

    /// <summary>
    /// Whatever the inspector holds is replaced in Start by FindObjectOfType, so the scene must
    /// contain exactly the CScenePlayScene_UI that should receive setGameController.
    /// </summary>
    public CScenePlayScene_UI mpScenePlayScene_UI;
    public GameObject mpContinuCashPanel;

    public Camera mpMainCamera;

    /// <summary>
    /// Static handle set in Awake; if two controllers awake, the later one wins.
    /// </summary>
    public static GameController action;

    /// <summary>
    /// Input gate: JewelSelecter only reacts while this is true. Moving clears it for the 0.17 s
    /// swap animation, the Rover and Megacyon skills clear it for their whole run, and LockMoving
    /// sets it back.
    /// </summary>
    public bool isMoving = true;
    /// <summary>
    /// String flag, "1" while the application is paused by the OS and "0" after it resumes; written
    /// only by OnApplicationPause.
    /// </summary>
    public string isBackground = "0";

    /// <summary>
    /// COMBO CURRENT TIME 
    /// </summary>
    public bool isComboTime = false;
    /// <summary>
    /// Seconds left in the current fever combo window. It only decreases while isComboTime is true;
    /// on reaching 0, Update resets it to COMBO_DELAY and zeroes comboCount.
    /// </summary>
    public float combotime = 0;

    /// <summary>
    /// COMBO COUNT FOR FEVER TIME
    /// </summary>
    public int comboCount = 0;

    /// <summary>
    /// Scene state code. Awake sets 9, GameStartSet sets 0, the battle loss paths set 2 and
    /// StartCoroutine_FinishBlock sets GAMESTATE.OVER. Backpress and DarkJO compare it with
    /// GAMESTATE members.
    /// </summary>
    public int GameState = 0;
    /// <summary>
    /// Remaining obstacle count. It drives the monster bar in mission 1, and in battle type 1 both
    /// hp bars; the helper paths decrement it directly.
    /// </summary>
    public int CellNotEmpty;
    /// <summary>
    /// Refill spawner. DropJewelInvoke enables it with the current DROP_DELAY; the Rover and
    /// Megacyon skills disable it while they remove blocks.
    /// </summary>
    public SpawnController drop;
    /// <summary>
    /// Full-board blocker that is active until GameStartSet and again for the 0.2 s tail of
    /// DestroyType.
    /// </summary>
    public GameObject NoSelect;
    /// <summary>
    /// The egg jewel currently on the board. WinChecker and posUnderStar read its grid position, so
    /// it must be set before either runs.
    /// </summary>
    public JewelObj JewelStar;
    /// <summary>
    /// True in egg missions. DestroyRandom then picks a jewel in the star's column instead of a
    /// covered cell.
    /// </summary>
    public bool isStar = false;
    public bool isShowStar = false;
    public bool isAddPower = false;
    /// <summary>
    /// When true, JewelSelecter ignores every touch. It is set during swaps, skill targeting,
    /// popups and chain resolution, and cleared when each of these finishes; it is also true from
    /// Awake until GameStartSet.
    /// </summary>
    public bool useItem = false;

    /// <summary>
    /// Set by ListProcess to the component of obj1 if given, else of obj.
    /// </summary>
    private JewelObj JewelScript;
    private JewelObj JewelScript1;
    private Vector3 pointerPoisition = Vector3.zero;

    public bool isDropJewel = true;
    /// <summary>
    /// Jewel under the first touch of a gesture, kept until a swap, a chain or ChainOff path clears
    /// it; Selected is the jewel under the finger during the drag.
    /// </summary>
    public GameObject Pointer;
    public GameObject Selected;
    /// <summary>
    /// Popup activated by chainTest; its sprite is ChainedText[0], [1] or [2] for chains of 5-6, 7
    /// and more than 7.
    /// </summary>
    public GameObject ChainedEffect;


    /// <summary>
    /// Chain buff animations, indexed 0 for chains of 3 to 6 and for mission-block hits, 1 for 7
    /// and 2 for more than 7. They are deactivated and reactivated to restart the animation.
    /// </summary>
    public GameObject[] Buffs;
    /// <summary>
    /// Sprites for ChainedEffect, indexed by the argument of chainTest (0 to 2).
    /// </summary>
    public Sprite[] ChainedText;

    #region FEVER
    /// <summary>
    /// Fever display below level 300. From level 300 up, FeverTime_Stop and timeStopFever are used
    /// instead, because the timer is also stopped.
    /// </summary>
    public GameObject FeverTime;
    public GameObject FeverTime_Stop;
    public GameObject FeverText;
    public GameObject timeStopFever;

    /// <summary>
    /// Extra escape-gauge gain per chain. Update writes 10 while isFever and 0 otherwise on every
    /// frame, so values set elsewhere only last until the next Update.
    /// </summary>
    private int fever_attack = 0;
    /// <summary>
    /// Extra sp-boss damage per chain, rewritten by Update each frame (2 in fever, 0 otherwise).
    /// ComboCheck adds 1 per combo within the same frame before FindChainBlock reads it.
    /// </summary>
    private int spboss_fever_attack = 0;

    private int fever_score;

    /// <summary>
    /// True for the ten seconds of Co_ShowFeverTime; gates ComboCheck and the per-frame bonuses.
    /// </summary>
    private bool isFever = false;

    /// <summary>
    /// Handle of the running fever coroutine, so ShowFeverTime can stop it before starting a new
    /// one instead of stacking two.
    /// </summary>
    private Coroutine feverCoroutine = null;
    #endregion

    /// <summary>
    /// Set by other code when a chain broke an obstacle cell. Mission 1 chains then play the
    /// MONSTER attack variant and clear the flag; otherwise they play the NONMONSTER variant.
    /// </summary>
    public bool isDestroyCell = false;
    /// <summary>
    /// Set by WinChecker when an egg reaches the bottom rows. Egg-mission chains then play the
    /// MONSTER attack variant.
    /// </summary>
    public bool isRescueEgg = false;
    /// <summary>
    /// Cleared at the start of every chain coroutine. In mission 3, a true value after destruction
    /// makes the chain play Buffs[0] and the gauge sound before CageHpSet.
    /// </summary>
    public bool isMissionBlockDestroy = false;

    public int starCount = 0;

    public GameObject TopMission;
    public GameObject missionclear;
    public GameObject clockImage;

    public GameObject missionPopup;
    /// <summary>
    /// Cached in Awake from missionPopup; MissionSetup indexes its grandchildren, so the popup's
    /// child order is part of the contract.
    /// </summary>
    public Transform missionPopup_transform;

    public bool isMission = false;



    /// <summary>
    /// Activated when the mission popup closes without a tutorial taking over.
    /// </summary>
    public GameObject gameReady;

    public GameObject LastPangText;
    public GameObject LastPangEffect;

    public bool isHelperShot = false;

    public Sprite[] comboNum;
    public GameObject ComboPanel;
    public Image combo1, combo2;


    /// <summary>
    /// Cached in Awake from jewels. Several loops use this cache and others re-read
    /// jewels.transform; both refer to the same object.
    /// </summary>
    Transform jewels_transform;

    /// <summary>
    /// TUTORIAL PANEL
    /// </summary>
    #region TutorialPanel
    public GameObject ControllTutorialPanel;
    public GameObject EggTutorialPanel;
    public GameObject obstacleTutorialPanel;
    public GameObject timeMissionTutorialPanel;
    public GameObject blockMissionTutorialPanel;
    public GameObject bossMissionTutorialPanel;
    public GameObject rainbowMissionTutorialPanel;
    public GameObject spBossTutorialPanel;
    public GameObject randomskillTutorialPanel;
    #endregion


    int jewelCount = 0;

    /// <summary>
    /// 0 : TIME MISSION
    /// 1 : ENEMY MISSION
    /// 2 : EGG RESUE MISSION
    /// </summary>
    public int missionType;
    /// <summary>
    /// Time or move allowance for the current mega-stage area, written by NextStepMegaStage.
    /// </summary>
    public int mission_time_moving;
    /// <summary>
    /// Gauge size in escape missions and battle type 0. Battle_Helper subtracts 10 from it, and
    /// SetAttackSync subtracts the chain damage in time-type battles.
    /// </summary>
    public int hp_time;
    /// <summary>
    /// Eggs left to rescue; WinChecker decrements it per rescue. Several setup paths copy it into
    /// hp_block, so it also carries the block-mission target.
    /// </summary>
    public int hp_egg;

    /// <summary>
    /// Index into JewelSpawner.spawn.JewelSprite for the jewel colour that mission 3 counts; used
    /// for the top marker and the popup icon.
    /// </summary>
    public int MissionBlockType;
    /// <summary>
    /// Remaining designated blocks in mission 3 and battle type 3. Bot_Helper and Battle_Helper
    /// take 3 off per helper.
    /// </summary>
    public int hp_block;

    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    public int stageStep;

    /// <summary>
    /// Jewels converted into GAMESET bonus blocks by AddBonusPower and GenBonusBlock. DestroyBlocks
    /// detonates them in insertion order at the end of a stage, skipping entries that have become
    /// null.
    /// </summary>
    public List<JewelObj> finishBlocks;
    /// <summary>
    /// Live rainbow jewels. When a touch starts, each takes the touched jewel's type so chain
    /// search treats it as that colour. After every swap or chain resolution, each is set back to
    /// RAINBOW.
    /// </summary>
    public List<JewelObj> rJewelBlocks;

    bool gPause = false;

    int b = 0;
    /// <summary>
    /// While true, Backpress will not pause and BlockEnemy does nothing, so no blackout starts
    /// behind the continue offer.
    /// </summary>
    public bool isContinuePanel = false;

    /// <summary>
    /// Selected character id read in Start after the 1.5 s wait; mission 4 uses it to pick
    /// DralelorAnim.
    /// </summary>
    int charID = 0;

    /// <summary>
    /// True for missions 1 and 2, where each swap costs a move: SwapJewelPosition then calls
    /// Timer.timer.movingDown. GenBonusBlock and LastPangClose only act when it is true.
    /// </summary>
    public bool isMovingMission;

    /// <summary>
    /// Set on a press and cleared by ChainOff; the drag branch of JewelSelecter requires it, so a
    /// gesture that started while input was locked cannot drag.
    /// </summary>
    private bool ishold = false;

    /// <summary>
    /// Set in Start when lv is a multiple of 10. It suppresses the per-mission music and shows the
    /// boss marker in the mission popup.
    /// </summary>
    public bool isBoss;
    public int lv;

    public GameObject skillCountCheckEffect_Navy;
    public Text skillCountCheckText_Navy;
    public GameObject skillCountCheckEffect_Maru;
    public Text skillCountCheckText_Maru;

    /// <summary>
    /// Counted once per accepted swap by MovingCheck and saved to PlayerPrefs when the stage
    /// finishes.
    /// </summary>
    public int moveCnt;
    /// <summary>
    /// Counted by TouchCheck on chain resolutions and skill-counted chains; saved with moveCnt.
    /// </summary>
    public int touchCnt;
    public int leftMove;
    public int leftTime;

    public CriticalHitManager mpCriticalInstance;
    public SpriteRenderer topBackSprite;
    public SpriteRenderer bottomBackSprite;
    public CObstacleManager cObstacleManager;
    public GameObject[] DralelorAnim;
    public Transform gameStateCanvasTransform;
    public GameObject mpRankBattleBotAi;
    /// <summary>
    /// Rank-battle mission kind, copied from eventStage.type in Start. It selects which counter
    /// stands for hp: 0 hp_time, 1 CellNotEmpty, 2 hp_egg, 3 hp_block.
    /// </summary>
    public int battleIngameType;
    public bool isMegaStage;
    public bool isAttackEffect;
    /// <summary>
    /// When 1, every chain of 3 or more may turn a random jewel into a rainbow, with chance
    /// rainbowProb + rainbowProb_chain percent.
    /// </summary>
    public int rainbow_block;
    public CMegaStageMissionPanel megaStageMissionPanel;
    public RankAndTeamStatus rankBattleUserStatusPanel;
    public GameObject userStatePanel;

    public Image e_Topbar;
    public Image e_Midbar;
    public Image e_SkillBar;
    public Sprite e_topbar_sprite;
    public Sprite e_midbar_sprite;
    public Sprite b_topbar_sprite;
    public Sprite b_midbar_sprite;
    public Sprite m_TopBar_sprite;
    public Sprite m_MidBar_sprite;
    public Sprite m_SkillBar_sprite;
    public GameObject[] Net_noui;
    public GameObject myCharInfo;
    public GameObject enemyCharInfo;
    public Image myCharImage;
    public Image enemyCharImage;
    public Text myCharNick;
    public Text enemyCharNick;
    public Slider myCharHp;
    public Slider enemyCharHp;
    public BattleDamageFont mpBattleDamageFontCs;
    public GameObject mpBattleDamageFont;
    public BattleDamageFont mpBattleAttackFontCs;
    public GameObject mpBattleAttackFont;

    /// <summary>
    /// Percent chance of a rainbow per chain, from the collection skill effects; CountChain adds a
    /// chain-size part on top.
    /// </summary>
    private int rainbowProb;
    /// <summary>
    /// Added to both character properties in event stages only.
    /// </summary>
    private int skill_up;
    /// <summary>
    /// Percent chance, rolled after every release in missions 0, 3 and 4, of starting fever time.
    /// </summary>
    private int feverProb;
    /// <summary>
    /// Collection bonuses loaded as percents in Start. CharacterEffectPopUP divides each by 100 in
    /// place, so they hold percents before that call and fractions after it.
    /// </summary>
    private float bonus;
    private float blue_bonus;
    private float brown_bonus;
    private float yellow_bonus;
    private float purple_bonus;
    private float sky_bonus;
    private float red_bonus;

    /// <summary>
    /// Flag sent with every GameSync_Emit; Battle_Helper sets it to 1.
    /// </summary>
    public int isBattleHelper;
    /// <summary>
    /// Flag sent with every GameSync_Emit; set to 1 by a mission 5 chain of more than 7.
    /// </summary>
    public int isBattleObstacle;
    /// <summary>
    /// True in event stages. Each skill then takes the enhanced sound or effect branch that
    /// otherwise needs the character's slotCnt above 3.
    /// </summary>
    private bool isEventStage;
    /// <summary>
    /// True while a targeting skill is in progress; it keeps OnApplicationPause and Backpress from
    /// pausing the timer.
    /// </summary>
    public bool isSkillControll;
    public Text charEffectText;
    public GameObject charEquipEffect;
    /// <summary>
    /// Set by a successful gold character roll in CharacterEffectPopUP.
    /// </summary>
    public bool isGoldSkillUp;
    /// <summary>
    /// Makes MissionSetoff act once per popup, whether it is reached by the delayed Invoke or
    /// called directly.
    /// </summary>
    private bool isMissionpopUpClose;
    /// <summary>
    /// Loop condition of Tuto_timeup; setting it ends the loop at its next check.
    /// </summary>
    private bool tutocheck;
    public bool isTutorial;
    /// <summary>
    /// When true, a new press is ignored by JewelSelecter.
    /// </summary>
    public bool helperCheck;
    private float temps;
    /// <summary>
    /// Jewel under the finger at the last release; GenBonusBlock converts this one into a bonus
    /// block.
    /// </summary>
    private JewelObj bonusBlock;
    private int jType;
    private int pjType;
    private bool isRainbowCheck;
    /// <summary>
    /// Count of DestroyRandom calls; only the first in hard mode does anything.
    /// </summary>
    public int des;
    /// <summary>
    /// Extra combo score per chain: 30 during fever, 0 after FeverSetoff.
    /// </summary>
    private int tFeverTimeScore;
    public GameObject jewels;
    /// <summary>
    /// Chain-size part of the rainbow chance, set by CountChain: 0, 5, 15, 50 or 100 for chains up
    /// to 4, 5, 6, 7 and 8+.
    /// </summary>
    private int rainbowProb_chain;
    public GameObject bonusblockeffect;
    public GameObject ingamebonusblockeffect;
    public GameObject rainbowBlockGenEffect;
    /// <summary>
    /// Power table used by GenBonusBlock: bonusArray below level 400, bonusArray_500 from 400 up.
    /// </summary>
    private int[] inGameBonusBlockArray;
    /// <summary>
    /// Remaining moves or seconds counted down by FinishBlocks, one bonus block per unit.
    /// </summary>
    private int cnt;
    /// <summary>
    /// Snapshot of finishBlocks.Count taken when DestroyBlocks starts.
    /// </summary>
    private int a;
    public bool isGameSet;
    public int playerScore;
    public GameObject TimeBonusEffect;
    public Text timeText;
    public GameObject eggparticle;
    /// <summary>
    /// Gravity direction in force before a temporary change; set from the grid in Start and updated
    /// by ChangeGravity.
    /// </summary>
    private int saveGravity;
    private bool isGravityChanged;
    public GameObject haniSkillEffect;
    /// <summary>
    /// Extra seconds added by the Hani skill in timed missions, on top of 15.
    /// </summary>
    public int haniSkillDralelorAmount_time;
    /// <summary>
    /// Extra moves added by the Hani skill in move missions, on top of 5.
    /// </summary>
    public int haniSkillDralelorAmount_moving;
    /// <summary>
    /// Set to 4 by a successful rover roll and added to the Rover skill's draw count.
    /// </summary>
    private int roverBlockCountBonus;
    /// <summary>
    /// When above 0, the Rover skill draws 30 cells instead of 16.
    /// </summary>
    public int roverDralelorCount;
    public GameObject roverSkillEffect;
    private Coroutine roverSkillCo;
    /// <summary>
    /// Set to 1 by a successful navy roll; added to the Navy skill's chain count.
    /// </summary>
    private int NavyPlusCount;
    /// <summary>
    /// Chains left for the Navy skill. CheckLoveSkill decrements it, and once it drops below 1 it
    /// turns JewelSpawner.spawn.isLoveSkill off.
    /// </summary>
    private int loveCount;
    public GameObject NavyEffect;
    public Material[] navyMat;
    /// <summary>
    /// Added to the base 5 chains of the Maru skill.
    /// </summary>
    public int maruDralelorCount;
    /// <summary>
    /// ChickenIValue before the Maru skill multiplied it; MaruSkilInit restores this value.
    /// </summary>
    private int initValue;
    private bool isMaruSkill;
    public GameObject maruEffect;
    public GameObject brainSkillEffect;
    public GameObject brainSkillEffect_Dralelor;
    /// <summary>
    /// Jewels blacked out by the last DarkJO or Co_BattleDarkjo run, for BackBlockEnemy to restore;
    /// null entries mark skipped jewels.
    /// </summary>
    private JewelObj[] blackJewel;
    public GameObject devilblockEffect;
    public GameObject preDarkjo;
    /// <summary>
    /// Completed blackouts; BlockEnemy cancels its repeating invoke once this reaches 2.
    /// </summary>
    public int blockEnemyCount;
    /// <summary>
    /// True while a battle blackout is running, so Battle_Obstacle does not start a second one.
    /// </summary>
    private bool isBattleDarkjo;
    /// <summary>
    /// Set by LastPangOpen when the last-pang text is shown.
    /// </summary>
    public bool isLastPang;
    public GameObject eyePanel;
    public Toggle[] eyeToggle;
    public ToggleGroup eyeToggleGroup;
    public GameObject obstaclePool;
    public GameObject obstacleWeb;
    public Sprite rJewelSprite;

    public int x = 4;
    public int y = 4;
    /// <summary>
    /// Six equally likely bonus powers drawn by GenBonusBlock; 1 comes up with chance 4 in 6 and 2
    /// with chance 2 in 6.
    /// </summary>
    private int[] bonusArray = new int[] { 1, 2, 1, 2, 1, 1 };
    /// <summary>
    /// Table for level 400 and up, where power 11 has two of the six slots.
    /// </summary>
    private int[] bonusArray_500 = new int[] { 1, 11, 2, 1, 11, 2 };
    /// <summary>
    /// Makes only the first FinishBlocks step wait an extra second.
    /// </summary>
    private bool finishCehck = true;
    /// <summary>
    /// Delay between finish-bonus conversions. It drops by 0.02 per step while above 0.2, so
    /// starting at 0.5 it reaches about 0.2 after 15 steps.
    /// </summary>
    private float timing = 0.5f;
    /// <summary>
    /// Moves left before CheckGravityChange restores the saved gravity.
    /// </summary>
    public int gravityMoveCount = 6;
    /// <summary>
    /// Draw count for the Rover skill, recomputed each use as 16 or 30 plus the bonus.
    /// </summary>
    private int roverBlockCount = 16;
    /// <summary>
    /// Base Navy chain count: 3, or 5 in the enhanced branch.
    /// </summary>
    private int navycnt = 3;
    /// <summary>
    /// Chains left for the Maru skill, reset to 5 + maruDralelorCount on each use.
    /// </summary>
    private int maruCount = 5;
    /// <summary>
    /// Multiplier applied to ChickenIValue by the Maru skill; a maru roll raises it from 5 to 7.
    /// </summary>
    private int maruSkillValue = 5;
    /// <summary>
    /// Raised by 0.5 when the mimi character roll succeeds.
    /// </summary>
    public float brainSkillCooltime = 1f;
    private int changeRainbowBlockCnt = 4;

    /// <summary>
    /// Runs before any Start, so action and the cached transforms exist when other scripts start.
    /// useItem stays true until GameStartSet, which keeps touches out during setup.
    /// </summary>
    void Awake()
    {
        // The mega-stage response may be absent outside mega stages, so the list is only taken
        // when it exists.
        if (CGamePlayerMgr.GetInst().mGetStageMegaAns != null)
            megaStageList = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage;

        // Unloads assets that nothing references any more and forces a garbage collection (below),
        // both at scene entry, before play begins.
        Resources.UnloadUnusedAssets();
        moveCnt = 0;
        touchCnt = 0;
        leftMove = 0;
        leftTime = 0;
        // Start value that differs from the 0 GameStartSet writes when play begins.
        GameState = 9;
        combotime = COMBO_DELAY;
        List<JewelObj> finishBlocks = new List<JewelObj>();
        List<JewelObj> rJewelBlocks = new List<JewelObj>();


        isFever = false;

        action = this;
        isMoving = true;


        // Both transforms are cached here, so missionPopup and jewels must be assigned in the
        // inspector before Awake.
        missionPopup_transform = missionPopup.transform;

        jewels_transform = jewels.transform;

        useItem = true;

        System.GC.Collect();




    }


    /// <summary>
    /// Mega-stage bar art. SetNativeSize resizes each Image to its new sprite, whose dimensions can
    /// differ from the old one.
    /// </summary>
    public void MegaDralelorUISetting()
    {
        e_Topbar.sprite = m_TopBar_sprite;
        e_Topbar.SetNativeSize();
        e_Midbar.sprite = m_MidBar_sprite;
        e_Midbar.SetNativeSize();
    }

    //--NET IN GAME UI SETTING
    public void NetBattleUISetting()
    {
        // Shows both portraits and hp bars, hides every object in Net_noui, and fills names and
        // portraits from the login answer. Portraits load from Resources path Images/Char/netchar/
        // plus the character id, and a missing asset leaves a null sprite.
        myCharInfo.SetActive(true);
        enemyCharInfo.SetActive(true);
        myCharHp.gameObject.SetActive(true);
        enemyCharHp.gameObject.SetActive(true);

        e_Topbar.sprite = b_topbar_sprite;
        e_Midbar.sprite = b_midbar_sprite;
        for (int i = 0; i < Net_noui.Length; i++)
        {
            Net_noui[i].SetActive(false);
        }



        myCharNick.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName;
        enemyCharNick.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.enemyNickname;
        enemyCharImage.sprite = Resources.Load<Sprite>("Images/Char/netchar/" + CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId);
        myCharImage.sprite = Resources.Load<Sprite>("Images/Char/netchar/" + CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
    }
    /// <summary>
    /// Helper effect in bot battles. The mission counter is lowered first, then SetAttackSync_Bot
    /// reads it back, so the enemy bar shows the lowered value. For example, battle type 3 with
    /// hp_block 20 shows 17.
    /// </summary>
    public void Bot_Helper()
    {
        if (battleIngameType == 2)
        {
            hp_egg--;
            SetAttackSync_Bot(1);
        }
        else if (battleIngameType == 1)
        {
            CellNotEmpty--;
            SetAttackSync_Bot(1);
        }
        else if (battleIngameType == 3)
        {
            hp_block -= 3;
            SetAttackSync_Bot(1);
        }
        else if (battleIngameType == 0)
        {
            // In time mode the damage itself is the effect: SetAttackSync_Bot subtracts 10 from
            // hp_time.
            SetAttackSync_Bot(10);
        }
    }

    public void BotAi_Helper()
    {

    }

    /// <summary>
    /// Starts an immediate one-second blackout of the board; used when the bot lands a heavy hit.
    /// </summary>
    public void Bot_Darkjo()
    {
        StartCoroutine(Co_BattleDarkjo());
    }

    /// <summary>
    /// Network counterpart of Bot_Helper. It lowers the counter (type 0 takes 10 off hp_time),
    /// mirrors it into enemyCharHp, and emits a sync with damage 0 and isBattleHelper set to 1.
    /// </summary>
    public void Battle_Helper()
    {
        isBattleHelper = 1;
        // Fallback when battleIngameType matches none of the four kinds: the bar keeps its current
        // value.
        int getValue = (int)enemyCharHp.value;
        //에그
        if (battleIngameType == 2)
        {
            hp_egg--;
            getValue = hp_egg;

        }
        //칸 개수
        else if (battleIngameType == 1)
        {
            CellNotEmpty--;
            getValue = CellNotEmpty;

        }
        //지정 블록
        else if (battleIngameType == 3)
        {
            hp_block -= 3;
            getValue = hp_block;
        }
        else if (battleIngameType == 0)
        {
            hp_time -= 10;
            getValue = hp_time;
        }

        enemyCharHp.value = getValue;
        // Sync payload order: my hp, enemy hp, damage, whole seconds left on the timer, helper
        // flag, obstacle flag.
        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.GameSync_Emit((int)myCharHp.value, (int)enemyCharHp.value, 0, (int)Timer.timer.GameTime, isBattleHelper, isBattleObstacle);
    }

    public void Battle_Darkjo()
    {
        StartCoroutine(Co_BattleDarkjo());
    }
    /// <summary>
    /// Unlike Battle_Darkjo, this skips the blackout while one is already running.
    /// </summary>
    public void Battle_Obstacle()
    {
        if (!isBattleDarkjo)
            StartCoroutine(Co_BattleDarkjo());
    }

    //데미지 계산
    public void SetAttackSync(int damage)
    {

        // Only time-type battles carry chain damage. In the other kinds the counters are lowered
        // by gameplay itself, so damage is sent as 0 and the bar mirrors the counter; for example,
        // type 0 with hp_time 100 and damage 5 becomes 95.
        if (battleIngameType != 0)
        {
            damage = 0;
        }
        //공격
        int getValue = (int)enemyCharHp.value;


        //에그
        if (battleIngameType == 2)
        {
            getValue = hp_egg;
        }
        //칸 개수
        else if (battleIngameType == 1)
        {
            getValue = CellNotEmpty;
        }
        //지정 블록
        else if (battleIngameType == 3)
        {
            getValue = hp_block;
        }
        //시간제
        else if (battleIngameType == 0)
        {
            hp_time -= damage;
            getValue = hp_time;
        }

        enemyCharHp.value = getValue;
        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.GameSync_Emit((int)myCharHp.value, (int)enemyCharHp.value, damage, (int)Timer.timer.GameTime, isBattleHelper, isBattleObstacle);


        // Refreshes the status panel with the enemy's max, the enemy's current value and my
        // current value.
        rankBattleUserStatusPanel.SetMissionHp((int)enemyCharHp.maxValue, (int)enemyCharHp.value, (int)myCharHp.value);
    }

    //Exit
    public void SetBattleExit()
    {
        // Reports my defeat by zeroing my bar and emitting with the helper flag forced to 1.
        myCharHp.value = 0;

        NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.GameSync_Emit((int)myCharHp.value, (int)enemyCharHp.value, 0, (int)Timer.timer.GameTime, 1, isBattleObstacle);
    }
    //데미지 계산
    public void SetDamageSync(int damage)
    {
        // Visual reaction only; it changes no hp values, and only in GameMode.BATTLE.
        if (damage > 0)
        {

            if (inGameMode == (int)GameMode.BATTLE)
            {
                EffectSpawner.effect.Net_DamageEffect();
                EffectSpawner.effect.BattleEnemyAttack();
            }
        }
    }


    //Exit
    public void SetBattleExit_Bot()
    {
        // The bar is zeroed right before the check, so the loss sequence below always runs: stop
        // the bot, close warnings, lock input, set GameState 2, cancel blackouts, and end the
        // network game.
        myCharHp.value = 0;

        if (myCharHp.value <= 0)
        {
            mpRankBattleBotAi.SetActive(false);
            myCharHp.value = 0;
            Timer.timer.LosePanelOff();
            Timer.timer.CloseWarningFrame();
            isMoving = false;
            GameState = 2;
            CancelBlockEnemy();
            Timer.timer.NetGameOver();
            return;
        }
    }

    //데미지 계산
    public void SetDamageSync_Bot(int damage)
    {
        // Bot damage to the player. Any hit replays the attack font, and a hit above 7 also blacks
        // out the board. For example, damage 8 on a bar of 22 leaves 14 and triggers Bot_Darkjo.
        if (damage > 0)
        {
            mpBattleAttackFont.SetActive(false);
            mpBattleAttackFont.SetActive(true);
        }

        if (damage > 7)
        {
            Bot_Darkjo();
        }


        int Nowvalue = (int)myCharHp.value;
        Nowvalue = Nowvalue - damage;
        myCharHp.value = Nowvalue;

        // Reaching 0 or below ends the match with the same sequence as SetBattleExit_Bot.
        if (Nowvalue <= 0)
        {
            mpRankBattleBotAi.SetActive(false);
            myCharHp.value = 0;
            Timer.timer.LosePanelOff();
            Timer.timer.CloseWarningFrame();
            isMoving = false;
            GameState = 2;
            CancelBlockEnemy();
            Timer.timer.NetGameOver();
        }


        rankBattleUserStatusPanel.SetMissionHp((int)enemyCharHp.maxValue, (int)enemyCharHp.value, (int)myCharHp.value);
    }

    //데미지 계산
    public void SetAttackSync_Bot(int damage)
    {
        // Player damage to the bot. As in SetAttackSync, only time mode subtracts damage; other
        // kinds take the bar value from their counters. The match ends when the resulting value is
        // 0 or less.
        if (damage > 0)
        {
            mpBattleDamageFont.SetActive(false);
            mpBattleDamageFont.SetActive(true);
        }

        //공격
        int getValue = (int)enemyCharHp.value;


        //에그
        if (battleIngameType == 2)
        {
            getValue = hp_egg;
        }
        //칸 개수
        else if (battleIngameType == 1)
        {
            getValue = CellNotEmpty;
        }
        //지정 블록
        else if (battleIngameType == 3)
        {
            getValue = hp_block;
        }
        //시간제
        else if (battleIngameType == 0)
        {
            hp_time -= damage;
            getValue = hp_time;
        }

        enemyCharHp.value = getValue;

        if (getValue <= 0)
        {
            mpRankBattleBotAi.SetActive(false);
            enemyCharHp.value = 0;
            Timer.timer.LosePanelOff();
            Timer.timer.CloseWarningFrame();
            isMoving = false;
            GameState = 2;
            CancelBlockEnemy();
            Timer.timer.NetGameOver();
        }

        rankBattleUserStatusPanel.SetMissionHp((int)enemyCharHp.maxValue, (int)enemyCharHp.value, (int)myCharHp.value);
    }

    /// <summary>
    /// Reports one point of progress in rank battles, to the bot path or the socket path according
    /// to BattleGameMode; other modes do nothing.
    /// </summary>
    public void BlockCntSync()
    {
        if (inGameMode == (int)GameMode.RANKBATTLE)
        {
            if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKBOT)
            {
                SetAttackSync_Bot(1);
            }
            else if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKNET)
            {
                SetAttackSync(1);
            }
        }
    }

    /// <summary>
    /// Score trail. Start creates it, so AddArray and ToArrayS need Start to have run. Finish
    /// bonuses append entries such as "15000/".
    /// </summary>
    List<string> sArray;
    public void AddArray(string n)
    {
        sArray.Add(n);
    }
    /// <summary>
    /// Joins the entries in order with no separator; for example, "100/" and "250/" give
    /// "100/250/".
    /// </summary>
    public string ToArrayS()
    {
        string a = string.Empty;
        foreach (var n in sArray)
        {
            a = a + n;
        }
        return a;
    }

    public GetStageMegaAns.EventStage megaStageList;

    /// <summary>
    /// Setup coroutine. The first part picks the stage from the mode and starts the grid build; the
    /// rest runs after a 1.5 s wait and configures the mission, the bonus tables and the collection
    /// bonuses.
    /// </summary>
    IEnumerator Start()
    {

        sArray = new List<string>();
        MusicController.Music.audiosource.volume = 1.0f;

        // Later checks use inGameMode, but the skill coroutines read mEventType again when they
        // consume a use.
        inGameMode = CGamePlayerMgr.GetInst().mEventType;

        if (inGameMode == (int)GameMode.STAGE)
        {
            NetBattleAttackEffect.transform.position = new Vector3(0, 4.64f, 0);
            // STAGE GAME
            lv = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;

            // GribMapCreate runs as its own coroutine; Start does not wait for it to finish.
            StartCoroutine(GribManager.cell.GribMapCreate(lv));
            SA.Analytics.Google.Manager.Client.SendScreenHit("GameMode_Basic");
        }
        else if (inGameMode == (int)GameMode.EVENTSTAGE)
        {
            // EVENT GAME
            isEventStage = true;
            lv = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage;

            StartCoroutine(GribManager.cell.GribMapCreate(lv));
            SA.Analytics.Google.Manager.Client.SendScreenHit("GameMode_StageEvent");
        }
        else if (inGameMode == (int)GameMode.BATTLE)
        {
            NetBattleAttackEffect.transform.position = new Vector3(0, 4.64f, 0);
            isAttackEffect = true;
            // NET BATTLE
            isTutorial = false;
            NetBattleUISetting();
            lv = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage;
            StartCoroutine(GribManager.cell.GribMapCreate(lv));
            SA.Analytics.Google.Manager.Client.SendScreenHit("GameMode_Battle");
        }
        else if (inGameMode == (int)GameMode.RANKBATTLE)
        {

            // Both rank modes set the egg flag for type 2 stages and seed hp_block from hp_egg;
            // they differ only in the log line and in what GameStartSet does later.
            if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKBOT)
            {
                if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type == 2)
                    GribManager.cell.isBattleEgg = true;

                hp_block = hp_egg;

                Debug.Log("RANK BOT");
            }
            else if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKNET)
            {
                if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type == 2)
                    GribManager.cell.isBattleEgg = true;

                hp_block = hp_egg;
                Debug.Log("RANK NET");
            }

            // NET BATTLE
            isTutorial = false;
            NetBattleUISetting();


            // Rank battles show the shared status panel instead of the two portrait blocks that
            // NetBattleUISetting just enabled.
            myCharInfo.SetActive(false);
            enemyCharInfo.SetActive(false);
            rankBattleUserStatusPanel.gameObject.SetActive(true);
            rankBattleUserStatusPanel.MissionSet(CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type);

            lv = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage;
            battleIngameType = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type;
            StartCoroutine(GribManager.cell.GribMapCreate(lv));
            SA.Analytics.Google.Manager.Client.SendScreenHit("GameMode_Battle");
        }
        else if (inGameMode == (int)GameMode.MEGASTAGE)
        {
            NetBattleAttackEffect.transform.position = new Vector3(0, 4.64f, 0);
            isAttackEffect = true;
            isTutorial = false;
            isMegaStage = true;
            // The first area's stage number drives the grid build; NextStepMegaStage loads later
            // areas.
            lv = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].stage;

            StartCoroutine(GribManager.cell.GribMapCreate(lv));

            MegaDralelorUISetting();

            EffectSpawner.effect.isMegaStage = true;
            EffectSpawner.effect.MegaStageUISetting();
            SA.Analytics.Google.Manager.Client.SendScreenHit("GameMode_MegaStage");
        }

        // Every tenth level is a boss stage with boss music, e.g. 30 but not 31. Other levels stop
        // the music here and get mission music below.
        if (lv % 10 == 0)
        {
            isBoss = true;
            MusicController.Music.BG_Boss();
        }
        else
            MusicController.Music.audiosource.Stop();


        // setGameController must run before Create, which may depend on it.
        this.mpScenePlayScene_UI = FindObjectOfType<CScenePlayScene_UI>();
        this.mpScenePlayScene_UI.setGameController(this);
        this.mpScenePlayScene_UI.Create();

        // Everything below runs 1.5 s into the scene.
        yield return new WaitForSeconds(1.5f);

        charID = CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId;


        // Mission setup. 0 starts the escape gauge empty with maximum hp_time. 1 and 2 start the
        // monster bar full at CellNotEmpty or hp_egg. 3 starts the gauge empty at hp_block. 4
        // starts it full at hp_time. TopMission child 0 to 3 matches missions 0 to 3, and mission
        // 4 reuses child 0.
        switch (missionType)
        {
            case 0:
                isMovingMission = false;

                if (!isBoss)
                    MusicController.Music.BG_Escape();
                EffectSpawner.effect.CageHp.maxValue = hp_time;
                EffectSpawner.effect.CageHp.value = 0;

                EffectSpawner.effect.escapeBattery.maxValue = hp_time;
                EffectSpawner.effect.escapeBattery.value = 0;

                TopMission.transform.GetChild(0).gameObject.SetActive(true);
                break;

            case 1:
                if (!isBoss)
                    MusicController.Music.BG_Obstacle();
                EffectSpawner.effect.MonsterHp.maxValue = CellNotEmpty;
                EffectSpawner.effect.MonsterHp.value = CellNotEmpty;
                TopMission.transform.GetChild(1).gameObject.SetActive(true);
                isMovingMission = true;
                break;
            case 2:
                if (!isBoss)
                    MusicController.Music.BG_Egg();
                isStar = true;
                EffectSpawner.effect.MonsterHp.maxValue = hp_egg;
                EffectSpawner.effect.MonsterHp.value = hp_egg;
                TopMission.transform.GetChild(2).gameObject.SetActive(true);
                isMovingMission = true;

                if (isTutorial)
                {
                    // The tutorial places the egg at the fixed cell (5, 7) so the guide can point
                    // at it.
                    Tuto_ShowStar();
                }
                else
                    ShowStar();
                break;

            case 3:
                isMovingMission = false;

                if (!isBoss)
                    MusicController.Music.BG_Blocks();

                hp_block = hp_egg;
                EffectSpawner.effect.CageHp.maxValue = hp_block;
                EffectSpawner.effect.CageHp.value = 0;
                TopMission.transform.GetChild(3).gameObject.SetActive(true);
                TopMission.transform.GetChild(3).gameObject.GetComponent<Image>().sprite = JewelSpawner.spawn.JewelSprite[MissionBlockType];


                break;

            case 4:
                isMovingMission = false;

                // Character ids start at 1002, so id 1002 picks DralelorAnim[0] and id 1005 picks
                // DralelorAnim[3].
                Instantiate(DralelorAnim[charID - 1002], gameStateCanvasTransform);

                // Mission 4 plays an intro and waits 0.5 s more before the mission-change sound
                // and the bar setup.
                SoundController.Sound.DralelorSkillShowFx();

                yield return new WaitForSeconds(0.5f);

                SoundController.Sound.MissionChange();

                if (!isBoss)
                    MusicController.Music.BG_Boss();
                EffectSpawner.effect.CageHp.maxValue = hp_time;
                EffectSpawner.effect.CageHp.value = hp_time;
                EffectSpawner.effect.CageHp_Text.text = hp_time.ToString();
                EffectSpawner.effect.escapeBattery.maxValue = hp_time;
                EffectSpawner.effect.escapeBattery.value = hp_time;

                TopMission.transform.GetChild(0).gameObject.SetActive(true);
                break;

        }

        // Levels 400 and above use the table that includes power 11.
        inGameBonusBlockArray = bonusArray;

        if (lv >= 400)
            inGameBonusBlockArray = bonusArray_500;


        // Collection skill effects from the login answer; CharacterEffectPopUP rescales the
        // bonuses later.
        rainbowProb = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.rainbow;
        skill_up = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.skill_up;
        feverProb = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.pibber;
        bonus = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.bonus;

        blue_bonus = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.blue_bonus;
        brown_bonus = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.brown_bonus;
        yellow_bonus = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.yellow_bonus;
        purple_bonus = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.purple_bonus;
        sky_bonus = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.sky_bonus;
        red_bonus = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.red_bonus;

        // Records the grid's starting gravity so ChangeGravity can avoid repeating it.
        saveGravity = GribManager.cell.blockFlow;

        EffectSpawner.effect.MonsterHPset();

        yield return new WaitForSeconds(1.0f);

        SA.Analytics.Google.Manager.Client.SendScreenHit("InGame Screen");
        SA.Analytics.Google.Manager.Client.SendEventHit(lv + " Stage", "Result", "Play", 1);
    }



    /// <summary>
    /// MISSION 수행중에서 메이스테이지 준비중에 쓰는 미션셋.
    /// </summary>
    public void MegeStageMissionSetting()
    {
        // Mid-game mission switch for mega stages. It hides all four top markers, then rebuilds
        // one as Start does for missions 0 to 3; mission 4 has no case here. After one second it
        // clears EffectSpawner's isGameSet.
        TopMission.transform.GetChild(0).gameObject.SetActive(false);
        TopMission.transform.GetChild(1).gameObject.SetActive(false);
        TopMission.transform.GetChild(2).gameObject.SetActive(false);
        TopMission.transform.GetChild(3).gameObject.SetActive(false);

        switch (missionType)
        {
            case 0:
                isMovingMission = false;

                if (!isBoss)
                    MusicController.Music.BG_Escape();
                EffectSpawner.effect.CageHp.maxValue = hp_time;
                EffectSpawner.effect.CageHp.value = 0;

                EffectSpawner.effect.escapeBattery.maxValue = hp_time;
                EffectSpawner.effect.escapeBattery.value = 0;


                TopMission.transform.GetChild(0).gameObject.SetActive(true);
                break;

            case 1:
                if (!isBoss)
                    MusicController.Music.BG_Obstacle();
                EffectSpawner.effect.MonsterHp.maxValue = CellNotEmpty;
                EffectSpawner.effect.MonsterHp.value = CellNotEmpty;

                TopMission.transform.GetChild(1).gameObject.SetActive(true);
                isMovingMission = true;

                break;

            case 2:
                if (!isBoss)
                    MusicController.Music.BG_Egg();
                isStar = true;
                EffectSpawner.effect.MonsterHp.maxValue = hp_egg;
                EffectSpawner.effect.MonsterHp.value = hp_egg;

                TopMission.transform.GetChild(2).gameObject.SetActive(true);
                isMovingMission = true;


                // Unlike Start, this always uses a random star position and never the tutorial
                // cell.
                ShowStar();

                break;

            case 3:
                isMovingMission = false;

                if (!isBoss)
                    MusicController.Music.BG_Blocks();

                hp_block = hp_egg;
                EffectSpawner.effect.CageHp.maxValue = hp_block;
                EffectSpawner.effect.CageHp.value = 0;

                TopMission.transform.GetChild(3).gameObject.SetActive(true);
                TopMission.transform.GetChild(3).gameObject.GetComponent<Image>().sprite = JewelSpawner.spawn.JewelSprite[MissionBlockType];

                break;

        }

        Invoke("IsGameSetFalse", 1.0f);

    }


    void IsGameSetFalse()
    {
        EffectSpawner.effect.isGameSet = false;
    }
    /// <summary>
    /// Input first, then the back key, then the fever and combo bookkeeping.
    /// </summary>
    void Update()
    {
        JewelSelecter();
        Backpress();

        // Writing both bonuses every frame keeps them tied to isFever; an increment made elsewhere
        // lasts only until the next frame.
        if (isFever)
        {
            fever_attack = 10;
            spboss_fever_attack = 2;
        }
        else
        {
            fever_attack = 0;
            spboss_fever_attack = 0;
        }

        if (isComboTime)
        {
            combotime -= Time.deltaTime;
        }

        // The combo window ran out. With COMBO_DELAY 3, a fever combo ends 3 s after its last
        // counted chain, and comboCount returns to 0.
        if (combotime <= 0)
        {
            isComboTime = false;
            combotime = COMBO_DELAY;
            comboCount = 0;

            fever_attack = 10;
            spboss_fever_attack = 2;
        }
    }
    /// <summary>
    /// Counts combos only during fever. Each chain refreshes the window, and from the second one
    /// the panel restarts and shows the count, capped at 99. Outside fever the count is simply
    /// zeroed.
    /// </summary>
    void ComboCheck()
    {
        if (isFever)
        {
            if (combotime > 0)
            {
                combotime = COMBO_DELAY;
                comboCount += 1;

                if (comboCount > 1)
                {
                    spboss_fever_attack += 1;

                    if (comboCount >= 99)
                        comboCount = 99;
                    ComboPanel.SetActive(false);
                    ComboPanel.SetActive(true);

                    SetComboText(comboCount);
                }
            }
        }
        else
        {
            comboCount = 0;
            spboss_fever_attack = 2;
        }
    }

    /// <summary>
    /// Splits a number of 0 to 99 into tens and units sprites; comboNum must hold at least 10
    /// digits. For example, 23 shows comboNum[2] and comboNum[3], and 7 shows comboNum[0] and
    /// comboNum[7].
    /// </summary>
    void SetComboText(int num)
    {
        int Num1 = 0;
        int Num2 = 0;

        if (num >= 10)
        {
            Num1 = num / 10;
            num -= Num1 * 10;
        }
        if (num < 10)
            Num2 = num;

        if (Num1 == 0)
        {
            combo1.sprite = comboNum[0];
            combo2.sprite = comboNum[Num2];
        }
        else
        {
            combo1.sprite = comboNum[Num1];
            combo2.sprite = comboNum[Num2];
        }
    }
    /// <summary>
    /// On suspend, pauses the timer unless a skill is being aimed, a tutorial is running or the
    /// mission is a battle (missionType 5 or more). isBackground follows the pause state in every
    /// case.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause && !isSkillControll && !isTutorial && missionType < 5)
        {
            isBackground = "1";
            Timer.timer.Pause();
        }

        if (pause)
            isBackground = "1";
        else
            isBackground = "0";
    }

    public void OnClickBtn_OpShop()
    {
        mpScenePlayScene_UI.mpShopMold.OnClickBtn_ShopOpen(2);
        mpContinuCashPanel.SetActive(false);
    }

    #region SKILLUSE



    /// <summary>
    /// Tutorial step that only hides the skill bar and enters targeting mode; no skill count is
    /// checked or used.
    /// </summary>
    public void Tuto_Croskill()
    {
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

        isSkillControll = true;
    }

    /// <summary>
    /// Tutorial gravity: sets direction 1 on the grid, the spawner and the jewel spawner and plays
    /// the effect, without consuming a skill use as InitGravityDown does.
    /// </summary>
    public void Tuto_GravitySkill()
    {
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();


        EffectSpawner.effect.SkillAnimationPlay(2003);

        int gravity = 1;
        GribManager.cell.blockFlow = gravity;
        SpawnController.spawnCon.blockflow = gravity;
        JewelSpawner.spawn.blockflow = gravity;
        EffectSpawner.effect.ChangeGravity(gravity);

        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
    }

    /// <summary>
    /// Stage-mode skill entry. Each case needs mDICSkill[id].mCount above 0 and does nothing
    /// otherwise. The count is not lowered here: gravity lowers it in InitGravityDown, and the
    /// coroutine skills lower it when they finish. Targeting skills set isSkillControll; the
    /// Cookie, Villan, Love and Chicken skills start coroutines instead.
    /// </summary>
    public void SkillUse(int tSkillId)
    {
        switch (tSkillId)
        {
            case (int)ConstStringKey.enSkillId.SKILL_ID_WIDHMISSILE:
                {
                    // 가로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.rowMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_HEIGHTMISSILE:
                {
                    // 세로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.colMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY:
                {
                    // 중력 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();


                        EffectSpawner.effect.SkillAnimationPlay(tSkillId);


                        // InitGravityDown sets direction 1 everywhere and consumes the use.
                        InitGravityDown();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOMBITEM:
                {
                    // 빅폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BoombItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CROSKILL:
                {
                    // 콜라
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.CroSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_COOKIE:
                {
                    // 쿠키
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        HaniSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOLT:
                {
                    // 번개
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.BoltSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_VILLAN:
                {
                    // 루피
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        RoverSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_LOVE:
                {
                    // 사랑해
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        NavySkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GOLD_COIN:
                {
                    // 골드코인
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.GoldSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_SAMEBLOCK:
                {
                    // 동일블럭 
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.SameBlockItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            // The bar is not closed here because MaruSkill_Coroutine closes it itself;
            // MaruSkillShot also ignores the call while a Maru skill is active.
            case (int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN:
                {
                    // 치킨
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        MaruSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BRAIN:
                {
                    // 브레인 
                    if (0 < CGamePlayerMgr.GetInst().mDICSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BrainSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Entry for randomly granted skills: no count check and only nine of the skills. The missiles,
    /// gravity and big bomb have no case here.
    /// </summary>
    public void RandomSkillUse(int tSkillId)
    {

        switch (tSkillId)
        {
            case (int)ConstStringKey.enSkillId.SKILL_ID_CROSKILL:
                {
                    // 콜라
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                    EffectSpawner.effect.CroSkillUse();
                    isSkillControll = true;
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_COOKIE:
                {
                    // 쿠키
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                    HaniSkillShot();
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOLT:
                {
                    // 번개
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                    EffectSpawner.effect.BoltSkillUse();
                    isSkillControll = true;
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_VILLAN:
                {
                    // 루피
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                    RoverSkillShot();
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_LOVE:
                {
                    // 사랑해
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                    NavySkillShot();
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GOLD_COIN:
                {
                    // 골드코인
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                    EffectSpawner.effect.GoldSkillUse();
                    isSkillControll = true;
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_SAMEBLOCK:
                {
                    // 동일블럭 
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                    EffectSpawner.effect.SameBlockItemUse();
                    isSkillControll = true;
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN:
                {
                    // 치킨
                    MaruSkillShot();
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BRAIN:
                {
                    // 브레인 
                    mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                    EffectSpawner.effect.BrainSkillUse();
                    isSkillControll = true;
                    break;
                }
        }
    }

    /// <summary>
    /// Same dispatch as SkillUse, gated on mDICEventSkill instead.
    /// </summary>
    public void EventSkillUse(int tSkillId)
    {

        switch (tSkillId)
        {
            case (int)ConstStringKey.enSkillId.SKILL_ID_WIDHMISSILE:
                {
                    // 가로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.rowMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_HEIGHTMISSILE:
                {
                    // 세로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.colMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY:
                {
                    // 중력 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.SkillAnimationPlay(tSkillId);

                        InitGravityDown();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOMBITEM:
                {
                    // 빅폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BoombItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CROSKILL:
                {
                    // 콜라
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.CroSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_COOKIE:
                {
                    // 쿠키
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        HaniSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOLT:
                {
                    // 번개
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.BoltSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_VILLAN:
                {
                    // 루피
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        RoverSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_LOVE:
                {
                    // 사랑해
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        NavySkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GOLD_COIN:
                {
                    // 골드코인
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.GoldSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_SAMEBLOCK:
                {
                    // 동일블럭 
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.SameBlockItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN:
                {
                    // 치킨
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        MaruSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BRAIN:
                {
                    // 브레인 
                    if (0 < CGamePlayerMgr.GetInst().mDICEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BrainSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Same dispatch as SkillUse, gated on mDICBattleEventSkill.
    /// </summary>
    public void BattleEventSkillUse(int tSkillId)
    {

        switch (tSkillId)
        {
            case (int)ConstStringKey.enSkillId.SKILL_ID_WIDHMISSILE:
                {
                    // 가로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.rowMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_HEIGHTMISSILE:
                {
                    // 세로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.colMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY:
                {
                    // 중력 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.SkillAnimationPlay(tSkillId);

                        InitGravityDown();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOMBITEM:
                {
                    // 빅폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BoombItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CROSKILL:
                {
                    // 콜라
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.CroSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_COOKIE:
                {
                    // 쿠키
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        HaniSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOLT:
                {
                    // 번개
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.BoltSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_VILLAN:
                {
                    // 루피
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        RoverSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_LOVE:
                {
                    // 사랑해
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        NavySkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GOLD_COIN:
                {
                    // 골드코인
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.GoldSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_SAMEBLOCK:
                {
                    // 동일블럭 
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.SameBlockItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN:
                {
                    // 치킨
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        MaruSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BRAIN:
                {
                    // 브레인 
                    if (0 < CGamePlayerMgr.GetInst().mDICBattleEventSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BrainSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }

        }
    }

    /// <summary>
    /// MEGASTAGE SKILL
    /// </summary>
    public void MegaStageSkillUse(int tSkillId)
    {

        // Same dispatch as SkillUse, gated on mDICMegaStageSkill.
        switch (tSkillId)
        {
            case (int)ConstStringKey.enSkillId.SKILL_ID_WIDHMISSILE:
                {
                    // 가로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.rowMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_HEIGHTMISSILE:
                {
                    // 세로 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.colMissileItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY:
                {
                    // 중력 폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.SkillAnimationPlay(tSkillId);

                        InitGravityDown();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOMBITEM:
                {
                    // 빅폭탄
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BoombItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CROSKILL:
                {
                    // 콜라
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.CroSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_COOKIE:
                {
                    // 쿠키
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        HaniSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BOLT:
                {
                    // 번개
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.BoltSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_VILLAN:
                {
                    // 루피
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        RoverSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_LOVE:
                {
                    // 사랑해
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        NavySkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_GOLD_COIN:
                {
                    // 골드코인
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.GoldSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_SAMEBLOCK:
                {
                    // 동일블럭 
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

                        EffectSpawner.effect.SameBlockItemUse();
                        isSkillControll = true;
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN:
                {
                    // 치킨
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        MaruSkillShot();
                    }
                    break;
                }
            case (int)ConstStringKey.enSkillId.SKILL_ID_BRAIN:
                {
                    // 브레인 
                    if (0 < CGamePlayerMgr.GetInst().mDICMegaStageSkill[tSkillId].mCount)
                    {
                        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();
                        EffectSpawner.effect.BrainSkillUse();
                        isSkillControll = true;
                    }
                    break;
                }

        }
    }


    /// <summary>
    /// The mega character skill has no count check here; MegacyonSkillShot_Coroutine consumes the
    /// slot through SetSkillOff_MegaDralelor.
    /// </summary>
    public void MegaDralelorSkillUse()
    {

        MegacyonSkillShot();
        isSkillControll = true;

    }

    #endregion

    /// <summary>
    /// Applies the equipped character's bonuses and fills charEffectText. p1 is a percent chance
    /// rolled once here; p2 is a per-colour score bonus that becomes a fraction. For example,
    /// property1 30 gives the extra effect with 30 percent probability, and property2 10 stores
    /// 0.1. The collection bonuses are then added for every character.
    /// </summary>
    public void CharacterEffectPopUP(int id)
    {
        float p2 = 0.0f;
        int p1 = 0;


        // In-place rescale from percent to fraction; calling this method a second time would
        // divide again.
        bonus = bonus / 100.0f;
        blue_bonus = blue_bonus / 100.0f;
        brown_bonus = brown_bonus / 100.0f;
        yellow_bonus = yellow_bonus / 100.0f;
        purple_bonus = purple_bonus / 100.0f;
        sky_bonus = sky_bonus / 100.0f;
        red_bonus = red_bonus / 100.0f;


        if (inGameMode == (int)GameMode.EVENTSTAGE)
        {
            if (PlayerPrefs.GetInt("isNoChaEffect", 0) == 1)
            {
                // With the event-stage opt-out set, id 0 matches no case and p1 stays 0.
                // Random.Range(0, 100) < 0 can never hold, so no extra effect fires.
                id = 0;
            }
            else
            {
                // Event stages add skill_up to both properties; for example, property1 20 with
                // skill_up 5 rolls at 25 percent.
                p2 = CGamePlayerMgr.GetInst().mDICCharInfo[id].property2 + skill_up;
                p1 = CGamePlayerMgr.GetInst().mDICCharInfo[id].property1 + skill_up;
            }
        }
        else
        {
            p2 = CGamePlayerMgr.GetInst().mDICCharInfo[id].property2;
            p1 = CGamePlayerMgr.GetInst().mDICCharInfo[id].property1;
        }

        // The texts are built before p2 is divided, so they show the percent figure, e.g. "10",
        // while the bonus fields receive 0.1.
        string charP1 = p1.ToString();
        string charP2 = p2.ToString();
        p2 = p2 / 100.0f;

        bool charCheck = false;
        // Random.Range with int bounds returns 0 to 99, so the effect fires with probability p1
        // percent.
        if (UnityEngine.Random.Range(0, 100) < p1)
            charCheck = true;

        StringBuilder str = new StringBuilder();
        switch (id)
        {
            case (int)ConstStringKey.enCharId.ID_HANI:
                str.Append("파랑 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n최종코인 획득량 ");
                str.Append(charP1);
                str.Append("% 추가");
                charEffectText.text = str.ToString();
                EffectSpawner.effect.bonus1002 = p2;
                break;

            case (int)ConstStringKey.enCharId.ID_CHRISTINE:
                str.Append("핑크 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n최종코인 획득량 ");
                str.Append(charP1);
                str.Append("% 추가");
                charEffectText.text = str.ToString();
                EffectSpawner.effect.bonus1003 = p2;
                break;

            case (int)ConstStringKey.enCharId.ID_COOKIE:
                str.Append("갈색 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n");
                str.Append(charP1);
                str.Append("% 확률로 미션 시간 5초 추가");
                charEffectText.text = str.ToString();
                EffectSpawner.effect.bonus1004 = p2;
                // Five units go onto the timer through TimeInc, capped at 180.
                if (charCheck)
                    PBonusTime(5);
                break;

            case (int)ConstStringKey.enCharId.ID_RUFI:
                str.Append("모든 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n");
                str.Append(charP1);
                str.Append("% 확률로 이동횟수 2회 추가");
                charEffectText.text = str.ToString();
                EffectSpawner.effect.bonus1002 = p2;
                EffectSpawner.effect.bonus1003 = p2;
                EffectSpawner.effect.bonus1004 = p2;
                EffectSpawner.effect.bonus1005 = p2;
                EffectSpawner.effect.bonus1006 = p2;
                EffectSpawner.effect.bonus1007 = p2;
                // The same TimeInc path adds 2 units.
                if (charCheck)
                    PBonusTime(2);
                break;


            case (int)ConstStringKey.enCharId.ID_MIMI:
                str.Append("모든 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n");
                str.Append(charP1);
                str.Append("% 확률로 브레인 스킬 지속시간 0.5초 추가");
                charEffectText.text = str.ToString();

                EffectSpawner.effect.bonus1002 = p2;
                EffectSpawner.effect.bonus1003 = p2;
                EffectSpawner.effect.bonus1004 = p2;
                EffectSpawner.effect.bonus1005 = p2;
                EffectSpawner.effect.bonus1006 = p2;
                EffectSpawner.effect.bonus1007 = p2;
                if (charCheck)
                    brainSkillCooltime = brainSkillCooltime + 0.5f;
                break;

            case (int)ConstStringKey.enCharId.ID_MARU:
                str.Append("빨강 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n");
                str.Append(charP1);
                str.Append("% 확률로 마루 스킬의 쿠폰 획득률 증가");
                charEffectText.text = str.ToString();
                EffectSpawner.effect.bonus1007 = p2;
                // With the roll, the Maru skill multiplies the coupon chance by 7 instead of 5.
                if (charCheck)
                    maruSkillValue = maruSkillValue + 2;
                break;

            case (int)ConstStringKey.enCharId.ID_NAVY:
                str.Append("모든 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n");
                str.Append(charP1);
                str.Append("% 확률로 나비 스킬의 터치 횟수 1회 증가");

                EffectSpawner.effect.bonus1002 = p2;
                EffectSpawner.effect.bonus1003 = p2;
                EffectSpawner.effect.bonus1004 = p2;
                EffectSpawner.effect.bonus1005 = p2;
                EffectSpawner.effect.bonus1006 = p2;
                EffectSpawner.effect.bonus1007 = p2;
                charEffectText.text = str.ToString();

                // With the roll, the Navy skill lasts one chain longer.
                if (charCheck)
                    NavyPlusCount = 1;
                break;


            case (int)ConstStringKey.enCharId.ID_ROVER:
                str.Append("청록 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n");
                str.Append(charP1);
                str.Append("% 확률로 로버 스킬의 폭파 블록 개수 + 4개 증가");
                EffectSpawner.effect.bonus1005 = p2;
                charEffectText.text = str.ToString();
                // With the roll, the Rover skill draws 4 more cells.
                if (charCheck)
                    roverBlockCountBonus = 4;
                break;

            case (int)ConstStringKey.enCharId.ID_GOLD:
                str.Append("노랑 블록 점수 ");
                str.Append(charP2);
                str.Append("% 추가\n");
                str.Append(charP1);
                str.Append("% 확률로 골드 스킬의 범위 증가");
                EffectSpawner.effect.bonus1006 = p2;
                charEffectText.text = str.ToString();
                if (charCheck)
                    isGoldSkillUp = true;
                break;


            default:
                str.Append("스테이지 대회\n");
                str.Append("장착 효과 미적용");
                charEffectText.text = str.ToString();
                break;

        }

        // Collection bonuses stack on the character bonus per colour. For example, bonus 0.05 and
        // blue_bonus 0.03 add 0.08 to bonus1002.
        EffectSpawner.effect.bonus1002 += bonus + blue_bonus;
        EffectSpawner.effect.bonus1003 += bonus + purple_bonus;
        EffectSpawner.effect.bonus1004 += bonus + brown_bonus;
        EffectSpawner.effect.bonus1005 += bonus + sky_bonus;
        EffectSpawner.effect.bonus1006 += bonus + yellow_bonus;
        EffectSpawner.effect.bonus1007 += bonus + red_bonus;

        // The collection move bonus is added to the timer the same way as the character time
        // bonus.
        PBonusTime(CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.move);
        EffectSpawner.effect.ChickenIValue += CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.get_coupon_prob;
        EffectSpawner.effect.ChickenILimit += CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect.get_coupon_max;

        if (charCheck)
        {
            SoundController.Sound.CharacterEquipedEffect();
            charEquipEffect.SetActive(true);
        }
    }


    #region TUTORIALS
    /// <summary>
    /// Opens the mission popup and schedules MissionSetoff (5 s, or 10 s for mission 5). Child 1's
    /// children 0 to 5 hold the panel for each mission type, and child 6 is the boss mark. Battle
    /// missions 5 and 6 also start battle music and set both hp bars full at the mission counter.
    /// </summary>
    public void MissionSetup()
    {
        missionPopup.SetActive(true);

        if (isBoss)
        {
            missionPopup.transform.GetChild(1).GetChild(6).gameObject.SetActive(true);
        }

        isMissionpopUpClose = false;

        useItem = true;
        if (missionType == 0)
        {
            Invoke("MissionSetoff", 5.0f);

            missionPopup_transform.GetChild(1).GetChild(0).gameObject.SetActive(true);

        }

        if (missionType == 1)
        {
            Invoke("MissionSetoff", 5.0f);
            missionPopup_transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }

        if (missionType == 2)
        {
            Invoke("MissionSetoff", 5.0f);
            missionPopup_transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
        }


        if (missionType == 3)
        {
            Invoke("MissionSetoff", 5.0f);
            missionPopup_transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            missionPopup_transform.GetChild(1).GetChild(3).GetChild(1).GetComponent<Image>().sprite = JewelSpawner.spawn.JewelSprite[MissionBlockType];
        }



        if (missionType == 4)
        {
            Invoke("MissionSetoff", 5.0f);
            missionPopup_transform.GetChild(1).GetChild(4).gameObject.SetActive(true);

        }

        // Net battles announce readiness to the room at once; rank battles (mission 6) do so only
        // for RANKNET, so a bot match never emits.
        if (missionType == 5)
        {
            Invoke("MissionSetoff", 10.0f);
            isTutorial = false;
            MusicController.Music.BG_Battle();
            NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.GameGo_Emit();
            missionPopup_transform.GetChild(1).GetChild(5).gameObject.SetActive(true);
            // The boss mark is hidden in battles even if it was shown above.
            missionPopup_transform.GetChild(1).GetChild(6).gameObject.SetActive(false);

            // The bars start full at the same size for both players; for example, an egg battle
            // with hp_egg 5 gives 5 of 5 on each side.
            int mNetMisstion = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type;

            if (mNetMisstion == 1)
            {
                Debug.Log("방해물 배ㄷ틀");
                myCharHp.maxValue = CellNotEmpty;
                myCharHp.value = myCharHp.maxValue;
                enemyCharHp.maxValue = CellNotEmpty;
                enemyCharHp.value = enemyCharHp.maxValue;
            }
            else if (mNetMisstion == 2)
            {
                Debug.Log("에그 구출 배틀");
                myCharHp.maxValue = hp_egg;
                myCharHp.value = myCharHp.maxValue;
                enemyCharHp.maxValue = hp_egg;
                enemyCharHp.value = enemyCharHp.maxValue;
                ShowStar();
            }
            else if (mNetMisstion == 3)
            {
                hp_block = hp_egg;
                Debug.Log("지정 블록 배틀");
                myCharHp.maxValue = hp_block;
                myCharHp.value = myCharHp.maxValue;
                enemyCharHp.maxValue = hp_block;
                enemyCharHp.value = enemyCharHp.maxValue;
            }
            else if (mNetMisstion == 0)
            {
                myCharHp.maxValue = hp_time;
                myCharHp.value = myCharHp.maxValue;

                enemyCharHp.maxValue = hp_time;
                enemyCharHp.value = enemyCharHp.maxValue;
            }
        }

        if (missionType == 6)
        {
            isTutorial = false;
            MusicController.Music.BG_Battle();
            Invoke("MissionSetoff", 5.0f);
            missionPopup_transform.GetChild(1).GetChild(5).gameObject.SetActive(true);
            missionPopup_transform.GetChild(1).GetChild(6).gameObject.SetActive(false);

            if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKNET)
                NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.GameGo_Emit();

            int mNetMisstion = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type;

            if (mNetMisstion == 1)
            {
                Debug.Log("방해물 배ㄷ틀");
                myCharHp.maxValue = CellNotEmpty;
                myCharHp.value = myCharHp.maxValue;
                enemyCharHp.maxValue = CellNotEmpty;
                enemyCharHp.value = enemyCharHp.maxValue;
            }
            else if (mNetMisstion == 2)
            {
                Debug.Log("에그 구출 배틀");
                myCharHp.maxValue = hp_egg;
                myCharHp.value = myCharHp.maxValue;
                enemyCharHp.maxValue = hp_egg;
                enemyCharHp.value = enemyCharHp.maxValue;
                ShowStar();
            }
            else if (mNetMisstion == 3)
            {
                hp_block = hp_egg;
                Debug.Log("지정 블록 배틀");
                myCharHp.maxValue = hp_block;
                myCharHp.value = myCharHp.maxValue;
                enemyCharHp.maxValue = hp_block;
                enemyCharHp.value = enemyCharHp.maxValue;
            }
            else if (mNetMisstion == 0)
            {
                Debug.Log("게이지hp 배틀");
                myCharHp.maxValue = hp_time;
                myCharHp.value = myCharHp.maxValue;

                enemyCharHp.maxValue = hp_time;
                enemyCharHp.value = enemyCharHp.maxValue;
            }
        }

        // The third value passed is my maximum, which equals my current value right after setup.
        rankBattleUserStatusPanel.SetMissionHp((int)enemyCharHp.maxValue, (int)enemyCharHp.value, (int)myCharHp.maxValue);


        SoundController.Sound.MissionPopup();
    }
    /// <summary>
    /// Closes the popup once. Outside tutorials it shows the ready panel. In a tutorial, levels 1,
    /// 2, 5, 10 and 201 open their guide the first time (PlayerPrefs key 0); every other level goes
    /// straight to the ready panel.
    /// </summary>
    public void MissionSetoff()
    {
        if (!isMissionpopUpClose)
        {
            isMissionpopUpClose = true;
            missionPopup.SetActive(false);

            if (!isTutorial)
                gameReady.SetActive(true);
            else
            {
                switch (lv)
                {
                    case 1:
                        if (PlayerPrefs.GetInt("tuto_obstacle", 0) == 0)
                        {
                            SetUpObstacleTutorial();
                        }
                        else
                            gameReady.SetActive(true);
                        break;

                    case 2:
                        if (PlayerPrefs.GetInt("tuto_randomskill", 0) == 0)
                        {
                            SetUpRandomSkillTutorial();
                        }
                        else
                            gameReady.SetActive(true);
                        break;

                    case 5:
                        if (PlayerPrefs.GetInt("tuto_egg", 0) == 0)
                        {
                            SetUpEggTutorial();
                        }
                        else
                            gameReady.SetActive(true);
                        break;

                    case 10:
                        if (PlayerPrefs.GetInt("tuto_boss", 0) == 0)
                        {
                            SetUpBossTutorial();
                        }
                        else
                            gameReady.SetActive(true);
                        break;

                    case 11:
                        gameReady.SetActive(true);
                        break;

                    case 16:
                        gameReady.SetActive(true);
                        break;

                    case 201:
                        if (PlayerPrefs.GetInt("tuto_rainbow", 0) == 0)
                        {
                            SetUpRainbowMissionTutorial();
                        }
                        else
                            gameReady.SetActive(true);
                        break;

                    case 210:
                        gameReady.SetActive(true);
                        break;

                    default:
                        gameReady.SetActive(true);
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Adds one unit of GameTime every real second until tutocheck becomes true.
    /// </summary>
    IEnumerator Tuto_timeup()
    {
        while (!tutocheck)
        {
            yield return new WaitForSeconds(1.0f);
            Timer.timer.GameTime += 1;
        }
    }

    public void Tuto_timeup_coroutine()
    {
        StartCoroutine(Tuto_timeup());
    }

    public void Tuto_timeup_stopcoroutine()
    {
        // The loop checks tutocheck before each wait, so it can still run one more wait and one
        // more increment after this call.
        tutocheck = true;
        StopCoroutine(Tuto_timeup());
    }

    /// <summary>
    /// Levels 11, 16 and 210 start their guide and the tutorial time feed the first time they are
    /// played.
    /// </summary>
    public void EscapeTutorialCheck()
    {
        if (lv == 11)
        {
            if (PlayerPrefs.GetInt("tuto_escape", 0) == 0)
            {
                Tuto_timeup_coroutine();
                SetUpTimeMissionTutorial();
            }

        }

        if (lv == 16)
        {
            if (PlayerPrefs.GetInt("tuto_block", 0) == 0)
            {
                Tuto_timeup_coroutine();
                SetUpBlockMissionTutorial();
            }

        }

        if (lv == 210)
        {
            if (PlayerPrefs.GetInt("tuto_spboss", 0) == 0)
            {
                Tuto_timeup_coroutine();
                SetUpSpBossMissionTutorial();
            }
        }
    }

    /// <summary>
    /// Starts play: GameState 0, board unblocked, skill bar unlocked, input unlocked and timer
    /// ticking. Rank-bot matches also start the bot, which runs in hp mode for escape stages. Above
    /// level 80, missions 0, 3 and 4 get a blackout attempt every 30 s, the first one at 30 s.
    /// </summary>
    public void GameStartSet()
    {
        GameState = 0;
        NoSelect.SetActive(false);
        EffectSpawner.effect.bottomskillLockoff();

        useItem = false;
        Timer.timer.TimeTick(true);

        if (inGameMode == (int)GameMode.RANKBATTLE)
        {
            if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKBOT)
                mpRankBattleBotAi.SetActive(true);

            if (CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type == (int)RANK.RankEnum.RANK_MODE_ESCAPE)
            {
                mpRankBattleBotAi.GetComponent<RankBattleAi>().isHp = true;
            }
        }

        if (lv > 80)
        {
            if (missionType == 0 || missionType == 3 || missionType == 4)
                InvokeRepeating("BlockEnemy", 30.0f, 30.0f);

        }


    }

    #region TUTORIAL_UI 
    /// <summary>
    /// Shows the obstacle guide panel and locks nothing; useItem is cleared so the board takes
    /// touches.
    /// </summary>
    public void SetUpControllerTutorial()
    {
        isTutorial = true;
        useItem = false;
        obstacleTutorialPanel.SetActive(true);
    }
    /// <summary>
    /// Marks the level's guide as seen, e.g. key "tuto5" set to 1, then shows the ready panel and
    /// ends the tutorial time feed.
    /// </summary>
    public void SetUpPlayTutorial()
    {
        PlayerPrefs.SetInt("tuto" + lv, 1);
        isTutorial = false;
        if (gameReady)
            gameReady.SetActive(true);
        Tuto_timeup_stopcoroutine();
    }

    /// <summary>
    /// Each guide setup marks tutorial mode, shows its panel and hides the timer's blocker. Most
    /// clear useItem so the guide can be played on the board; the time and block guides keep input
    /// locked.
    /// </summary>
    public void SetUpEggTutorial()
    {
        isTutorial = true;
        EggTutorialPanel.SetActive(true);
        Timer.timer.NoSelect.SetActive(false);
        useItem = false;
    }

    public void SetUpObstacleTutorial()
    {
        isTutorial = true;
        obstacleTutorialPanel.SetActive(true);
        Timer.timer.NoSelect.SetActive(false);
        useItem = false;
    }

    public void SetUpRandomSkillTutorial()
    {
        isTutorial = true;
        randomskillTutorialPanel.SetActive(true);
        Timer.timer.NoSelect.SetActive(false);
        useItem = false;
    }

    public void SetUpBossTutorial()
    {
        isTutorial = true;
        bossMissionTutorialPanel.SetActive(true);
        Timer.timer.NoSelect.SetActive(false);
        useItem = false;

        // The boss guide asks the spawner for a gravity-change block.
        SpawnController.spawnCon.isGravityChangeBlockGen = true;
    }

    public void SetUpTimeMissionTutorial()
    {
        isTutorial = true;
        timeMissionTutorialPanel.SetActive(true);
        Timer.timer.NoSelect.SetActive(false);
        useItem = true;
    }

    public void SetUpBlockMissionTutorial()
    {
        isTutorial = true;
        blockMissionTutorialPanel.SetActive(true);
        useItem = true;
    }

    public void SetUpRainbowMissionTutorial()
    {
        isTutorial = true;
        rainbowMissionTutorialPanel.SetActive(true);
        Timer.timer.NoSelect.SetActive(false);
        useItem = false;
    }

    public void SetUpSpBossMissionTutorial()
    {
        isTutorial = true;
        spBossTutorialPanel.SetActive(true);
        Timer.timer.NoSelect.SetActive(false);
        useItem = false;
    }

    /// <summary>
    /// Unlocks input, except on level 1 while the TUTORIAL1 preference is still 0.
    /// </summary>
    void MissionClose()
    {
        if (PlayerPrefs.GetInt("TUTORIAL1", 0) == 0 && CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel == 1)
        {

        }
        else
        {
            useItem = false;
        }
    }
    #endregion




    #endregion

    /// <summary>
    /// Touch handling in three phases. A press picks the jewel and makes rainbows copy its colour.
    /// A drag swaps the picked jewel with an orthogonal neighbour. A release without a swap locks
    /// input and resolves the selection with a chain coroutine chosen by the jewel type.
    /// </summary>
    void JewelSelecter()
    {
        if (Input.GetMouseButtonDown(0) && !useItem && isMoving && !helperCheck)
        {
            Supporter.sp.StopSuggestionAnim();
            ishold = true;
            if (!Pointer)
            {
                // Only a press without a current Pointer picks a new one; any collider that is not
                // tagged Jewel is dropped.
                Pointer = JewelTouchChecker(Input.mousePosition);

                if (Pointer && Pointer.CompareTag("Jewel"))
                {
                    // 레인보우 블록 일때
                    JewelObj t = Pointer.GetComponent<JewelObj>();

                    if (rJewelBlocks.Count > 0)
                    {
                        for (int i = 0; i < rJewelBlocks.Count; i++)
                        {

                            if (rJewelBlocks[i])
                            {
                                // Rainbows take on the touched colour for this gesture so that
                                // chain selection counts them; they are reset to RAINBOW when the
                                // gesture ends.
                                rJewelBlocks[i].jewel.JewelType = t.jewel.JewelType;
                                rJewelBlocks[i].jewel.isRainbow = true;
                            }
                        }
                    }


                    // CINNUMON jewels can be touched but are never selected.
                    if (t.jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
                        t.BlockClick();
                }
                else
                {
                    Pointer = null;
                }
            }
            if (Pointer)
            {
                if (!Pointer.CompareTag("Jewel"))
                {
                    Pointer = null;
                }
            }
        }
        else if (Input.GetMouseButton(0) && ishold && !useItem && isMoving)
        {
            if (Pointer && Pointer.CompareTag("Jewel"))
            {
                Selected = JewelTouchChecker(Input.mousePosition);
                if (Selected)
                {
                    if (Pointer != Selected)
                    {
                        if (Selected.CompareTag("Jewel"))
                        {
                            jType = Selected.GetComponent<JewelObj>().jewel.JewelType;
                            pjType = Pointer.GetComponent<JewelObj>().jewel.JewelType;

                            // Swaps need ordinary jewels on both sides (type below GAMESET), and
                            // the target cannot be CINNUMON.
                            if (jType != (int)JewelObj.JewelType.CINNUMON && jType < (int)JewelObj.JewelType.GAMESET && pjType < (int)JewelObj.JewelType.GAMESET)
                            {
                                if (DistanceChecker(Pointer, Selected))
                                {
                                    Moving(Pointer, Selected);

                                    // Clearing Pointer makes the later release skip chain
                                    // resolution for this gesture.
                                    Pointer = null;
                                    Selected = null;

                                    if (rJewelBlocks.Count > 0)
                                    {
                                        for (int i = 0; i < rJewelBlocks.Count; i++)
                                        {
                                            rJewelBlocks[i].jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;
                                        }
                                    }
                                }
                            }


                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && Pointer && Pointer.CompareTag("Jewel") && !useItem && isMoving)
        {
            // Input stays locked until the chain coroutine finishes and clears it. Bonus and
            // helper blocks wait 0.15 s, normal chains 0.12 s.
            useItem = true;
            bonusBlock = Pointer.GetComponent<JewelObj>();
            jType = bonusBlock.jewel.JewelType;

            if (jType == (int)JewelObj.JewelType.GAMESET)
            {
                SoundController.Sound.Fire_nonaudio();
                StartCoroutine(FindChainBonusBlock(0.15f));
            }
            else if (jType == (int)JewelObj.JewelType.SPHELPERBLOCK)
            {
                SoundController.Sound.Fire_nonaudio();
                StartCoroutine(FindChainHelperBlock(0.15f));
            }

            else
                StartCoroutine(FindChainBlock(0.12f));
        }
    }
    /// <summary>
    /// Collects the column and row matches at the pointer's own position and hands them to
    /// JewelProcess; pj and jp are the same component.
    /// </summary>
    void MakeList(GameObject pointer)
    {
        JewelObj pj = pointer.GetComponent<JewelObj>();
        JewelObj jp = pointer.GetComponent<JewelObj>();

        List<JewelObj> collList = pj.GetCollumn(jp.jewel.JewelPosition, pj.jewel.JewelType);
        List<JewelObj> rowList = pj.GetRow(jp.jewel.JewelPosition, pj.jewel.JewelType);
        List<JewelObj> test = Ulti.ListPlus(collList, rowList, pj);

        JewelProcess(test, pointer);
    }
    /// <summary>
    /// Euclidean distance of at most 1 accepts orthogonal neighbours (distance 1) and rejects
    /// diagonals (about 1.41).
    /// </summary>
    bool DistanceChecker(GameObject obj1, GameObject obj2)
    {
        Vector2 pointer = obj1.GetComponent<JewelObj>().jewel.JewelPosition;
        Vector2 selected = obj2.GetComponent<JewelObj>().jewel.JewelPosition;

        if (Vector2.Distance(pointer, selected) <= 1)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Despite the name, this unlocks: input returns 0.17 s after a swap or bounce-back starts.
    /// </summary>
    void LockMoving()
    {
        isMoving = true;
        useItem = false;
    }
    /// <summary>
    /// Tests the swap by finding, for each jewel, the same-type column and row runs it would join
    /// at the other jewel's cell. A swap that makes a run between two different types moves both
    /// jewels; otherwise both play a bounce-back. Input is locked for 0.17 s either way.
    /// </summary>
    void Moving(GameObject obj1, GameObject obj2)
    {
        Vector2 pos1 = obj1.transform.localPosition;
        Vector2 pos2 = obj2.transform.localPosition;

        JewelObj jobj1 = obj1.GetComponent<JewelObj>();
        JewelObj jobj2 = obj2.GetComponent<JewelObj>();

        List<JewelObj> findList = Ulti.ListPlus(jobj1.GetCollumn(jobj2.jewel.JewelPosition, jobj1.jewel.JewelType), jobj1.GetRow(jobj2.jewel.JewelPosition, jobj1.jewel.JewelType), jobj1);
        List<JewelObj> findList1 = Ulti.ListPlus(jobj2.GetCollumn(jobj1.jewel.JewelPosition, jobj2.jewel.JewelType), jobj2.GetRow(jobj1.jewel.JewelPosition, jobj2.jewel.JewelType), jobj2);

        int count1 = findList.Count;
        int count2 = findList1.Count;

        if (findList.Count >= 2 || findList1.Count >= 2 || findList.Count + findList1.Count > 2)
        {
            if (jobj1.jewel.JewelType != jobj2.jewel.JewelType)
            {
                isMoving = false;
                useItem = true;

                // Each jewel moves to the other's local position over 0.1 s, then the grid arrays
                // are swapped to match.
                Ulti.MoveTo(obj1, pos2, 1f / 10);
                Ulti.MoveTo(obj2, pos1, 1f / 10);
                jobj1.SetMoveAnimation(obj1);
                jobj2.SetMoveAnimation(obj2);

                SwapJewelPosition(obj1, obj2);
                Invoke("LockMoving", 0.17f);

                SoundController.Sound.BlockMove();

                if (isTutorial)
                    ContorllerTutorial.controllerTutorial.Next();

                // In move missions (1 and 2), the swap that uses the last move destroys the runs
                // it made and checks the result one second later.
                if (missionType > 0 && missionType < 3 && Timer.timer.GameTime == 0)
                {
                    if (count1 >= 2)
                        jobj1.DestroyDelay();

                    if (count2 >= 2)
                        jobj2.DestroyDelay();

                    Invoke("LastMovigCheck", 1.0f);

                }

                ChainOff();
                return;
            }

        }

        // No valid run: input is locked while the bounce-back plays, and the jewels keep their
        // grid cells.
        isMoving = false;
        useItem = true;
        Invoke("LockMoving", 0.17f);
        jobj1.SetBackAnimation(obj2);
        jobj2.SetBackAnimation(obj1);
        ChainOff();
        SoundController.Sound.BlockMoveBack();

        ChainOff();
    }

    void LastMovingDown()
    {
        Timer.timer.movingDown();
    }

    /// <summary>
    /// Waits longer, 2 s, after a helper shot before the final move check runs; otherwise 0.2 s.
    /// </summary>
    void LastMovigCheck()
    {
        if (isHelperShot)
        {
            Invoke("LastMovingDown", 2.0f);

        }
        else
            Invoke("LastMovingDown", 0.2f);
    }

    /// <summary>
    /// Escape pauses only during normal play outside tutorials, skill aiming, the continue panel
    /// and battle missions; a second press while paused resumes.
    /// </summary>
    void Backpress()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && GameState == (int)GAMESTATE.GAMING && !isTutorial && !isSkillControll && !isContinuePanel && missionType < 5)
        {
            Timer.timer.Pause();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GameState == (int)GAMESTATE.PAUSE)
        {
            Timer.timer.Resume();
        }

    }

    /// <summary>
    /// Ignores lists with fewer than 2 entries; otherwise ListProcess decides by size.
    /// </summary>
    public void JewelProcess(List<JewelObj> list1, GameObject obj1)
    {
        JewelObj jdate = obj1.GetComponent<JewelObj>();
        int count = list1.Count;

        if (count >= 2)
        {

            ListProcess(list1, obj1, null, jdate.jewel.JewelType);

        }
    }

    /// <summary>
    /// Destroys and refills for lists of 3, 4, or 5 and more. It returns false only for exactly 3
    /// and true for every other size, including sizes that destroy nothing.
    /// </summary>
    bool ListProcess(List<JewelObj> list, GameObject obj, GameObject obj1, int type)
    {
        if (obj1 != null)
            JewelScript = obj1.GetComponent<JewelObj>();
        else
            JewelScript = obj.GetComponent<JewelObj>();

        int filist = list.Count;
        int combo = 1;


        if (filist == 3)
        {
            DestroyJewel(list);
            Dropjewel();

            combo++;
            return false;
        }
        else if (filist == 4)
        {
            DestroyJewel(list);
            Dropjewel();
            combo++;

        }
        else if (filist >= 5)
        {
            DestroyJewel(list);
            combo++;

            Dropjewel();
        }
        return true;
    }
    /// <summary>
    /// The refill starts 0.252 s later. Each call schedules its own Invoke, so loops that call this
    /// once per destroyed jewel queue several refills.
    /// </summary>
    public void Dropjewel()
    {

        Invoke("DropJewelInvoke", 0.252f);
    }

    void DropJewelInvoke()
    {
        // Enabling the spawner starts the refill with the current static delay; ChainOff then
        // clears any leftover selection.
        drop.DELAY = DROP_DELAY;
        drop.enabled = true;

        ChainOff();
    }
    void DestroyJewel(List<JewelObj> list)
    {
        EffectSpawner.effect.glass();

        foreach (var item in list)
        {
            item.Destroy();

        }
        SoundController.Sound.JewelCrash();


    }


    /// <summary>
    /// Converts the screen point through Camera.main, not mpMainCamera, and returns the object of a
    /// 2D collider at that world point, or null if none is there.
    /// </summary>
    GameObject JewelTouchChecker(Vector3 mouseposition)
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(mouseposition);
        Vector2 p = new Vector2(pos.x, pos.y);
        if (Physics2D.OverlapPoint(p))
        {
            return Physics2D.OverlapPoint(p).gameObject;
        }
        return null;
    }

    /// <summary>
    /// Swaps the two jewels' grid positions first. After that, first's position is second's old
    /// cell, so the object and script grids are rewritten to match. In move missions it then spends
    /// a move and counts the swap.
    /// </summary>
    void SwapJewelPosition(GameObject jewel1, GameObject jewel2)
    {
        JewelObj first = jewel1.GetComponent<JewelObj>();
        JewelObj second = jewel2.GetComponent<JewelObj>();

        Vector2 tmpPos = Vector2.zero;

        tmpPos = first.jewel.JewelPosition;
        first.jewel.JewelPosition = second.jewel.JewelPosition;
        second.jewel.JewelPosition = tmpPos;
        GameObject tmp = JewelSpawner.spawn.JewelGrib[(int)first.jewel.JewelPosition.x, (int)first.jewel.JewelPosition.y];
        JewelSpawner.spawn.JewelGrib[(int)first.jewel.JewelPosition.x, (int)first.jewel.JewelPosition.y] = jewel1;
        JewelSpawner.spawn.JewelGrib[(int)second.jewel.JewelPosition.x, (int)second.jewel.JewelPosition.y] = tmp;

        JewelObj tmpS = first;
        JewelSpawner.spawn.JewelGribScript[(int)second.jewel.JewelPosition.x, (int)second.jewel.JewelPosition.y] = second;
        JewelSpawner.spawn.JewelGribScript[(int)first.jewel.JewelPosition.x, (int)first.jewel.JewelPosition.y] = tmpS;


        if (isMovingMission)
            Timer.timer.movingDown();

        MovingCheck();


    }

    /// <summary>
    /// Clears effects on the four orthogonal neighbours of (x, y) that exist and are not
    /// DONTDESTROY, with bounds from JewelSpawner.GRID. For example, x = 0 skips the left side. It
    /// then unlocks input.
    /// </summary>
    public void CellRemoveEffect(int x, int y)
    {
        if (x - 1 >= 0)
            if (GribManager.cell.GribCellObj[x - 1, y] != null)
                if (GribManager.cell.GribCellObj[x - 1, y].cell.CellEffect != (int)Cell.CellEffects.DONTDESTROY)
                {
                    GribManager.cell.GribCellObj[x - 1, y].RemoveEffect();
                }

        if (x + 1 < (int)JewelSpawner.GRID.X)
            if (GribManager.cell.GribCellObj[x + 1, y] != null)
                if (GribManager.cell.GribCellObj[x + 1, y].cell.CellEffect != (int)Cell.CellEffects.DONTDESTROY)
                {
                    GribManager.cell.GribCellObj[x + 1, y].RemoveEffect();
                }
        if (y - 1 >= 0)
            if (GribManager.cell.GribCellObj[x, y - 1] != null)
                if (GribManager.cell.GribCellObj[x, y - 1].cell.CellEffect != (int)Cell.CellEffects.DONTDESTROY)
                {
                    GribManager.cell.GribCellObj[x, y - 1].RemoveEffect();
                }
        if (y + 1 < (int)JewelSpawner.GRID.Y)
            if (GribManager.cell.GribCellObj[x, y + 1] != null)
                if (GribManager.cell.GribCellObj[x, y + 1].cell.CellEffect != (int)Cell.CellEffects.DONTDESTROY)
                {
                    GribManager.cell.GribCellObj[x, y + 1].RemoveEffect();
                }
        useItem = false;
    }

    public void CellRemoveEffect_locker(int x, int y)
    {
        GribManager.cell.GribCellObj[x, y].RemoveEffect();
    }

    /// <summary>
    /// Row blast, started as a coroutine.
    /// </summary>
    public void PDestroyRow(int _x, int y)
    {
        StartCoroutine(PDestroyRow_Coroutine(_x, y));
    }
    /// <summary>
    /// Destroys every jewel in row y except column _x, skipping CINNUMON jewels and box cells, and
    /// clears cell effects along the row. The board width is taken as 8.
    /// </summary>
    IEnumerator PDestroyRow_Coroutine(int _x, int y)
    {


        for (int i = 0; i < 8; i++)
        {
            if (_x != i)
            {
                if (JewelSpawner.spawn.JewelGribScript[i, y] != null && JewelSpawner.spawn.JewelGribScript[i, y].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && !GribManager.cell.GribCellObj[i, y].cell.isBox)
                {
                    JewelSpawner.spawn.JewelGribScript[i, y].Destroy_Obstacle();
                }
                if (GribManager.cell.GribCellObj[i, y])
                {
                    GribManager.cell.GribCellObj[i, y].RemoveEffect();
                }

            }

        }

        yield return new WaitForSeconds(0.01f);
    }
    public void PDestroyCollumn(int x, int _y)
    {
        StartCoroutine(PDestroyCollumn_Coroutine(x, _y));
    }

    /// <summary>
    /// Column blast. Targets are collected before any destruction, so every pick comes from the
    /// grid as it was when the blast began.
    /// </summary>
    IEnumerator PDestroyCollumn_Coroutine(int x, int _y)
    {
        List<JewelObj> jobj = new List<JewelObj>();
        List<CellObj> cobj = new List<CellObj>();


        for (int i = 0; i < 8; i++)
        {
            if (_y != i)
            {

                if (JewelSpawner.spawn.JewelGribScript[x, i] != null && JewelSpawner.spawn.JewelGribScript[x, i].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && !GribManager.cell.GribCellObj[x, i].cell.isBox)
                {
                    jobj.Add(JewelSpawner.spawn.JewelGribScript[x, i]);
                }

                if (GribManager.cell.GribCellObj[x, i])
                {
                    cobj.Add(GribManager.cell.GribCellObj[x, i]);
                }
            }

        }

        foreach (var item in jobj)
        {
            item.Destroy();
        }

        foreach (var item in cobj)
        {
            item.RemoveEffect();
        }

        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Walks up the column from y + 1, one jewel every 0.032 s, destroying only jewels on cells
    /// without effects.
    /// </summary>
    IEnumerator PDestroyCollumn_Coroutine1(int x, int y)
    {



        for (int i = y + 1; i < 8; i++)
        {
            if (i != y)
            {
                if (JewelSpawner.spawn.JewelGribScript[x, i] != null && JewelSpawner.spawn.JewelGribScript[x, i].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && GribManager.cell.GribCellObj[x, i].cell.CellEffect == (int)Cell.CellEffects.NONE)
                {

                    JewelSpawner.spawn.JewelGribScript[x, i].Destroy2();
                    yield return new WaitForSeconds(0.032f);
                }
            }
        }
    }

    /// <summary>
    /// Same sweep as the one above, walking down from y - 1 to 0.
    /// </summary>
    IEnumerator PDestroyCollumn_Coroutine2(int x, int y)
    {



        for (int i = y - 1; i >= 0; i--)
        {
            if (i != y)
            {
                if (JewelSpawner.spawn.JewelGribScript[x, i] != null && JewelSpawner.spawn.JewelGribScript[x, i].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && GribManager.cell.GribCellObj[x, i].cell.CellEffect == (int)Cell.CellEffects.NONE)
                {

                    JewelSpawner.spawn.JewelGribScript[x, i].Destroy2();
                    yield return new WaitForSeconds(0.032f);
                }
            }
        }
    }
    /// <summary>
    /// Row and column start in the same frame; both skip the centre cell.
    /// </summary>
    public void PDestroyCross(int x, int _y)
    {
        StartCoroutine(PDestroyCollumn_Coroutine(x, _y));
        StartCoroutine(PDestroyRow_Coroutine(x, _y));
    }

    public void PDestroySuperBomb_55(int x, int y)
    {
        StartCoroutine(PDestroySuperBomb_Coroutine_55(x, y));
    }
    public void PDestroySuperBomb_77(int x, int y)
    {
        StartCoroutine(PDestroySuperBomb_Coroutine_77(x, y));
    }
    public void PDestroySuperBomb_88(int x, int y)
    {
        StartCoroutine(PDestroySuperBomb_Coroutine_88(x, y));
    }
    public void PDestroyBomb(int x, int y)
    {
        StartCoroutine(PDestroyBomb_Coroutine(x, y));
    }

    public void PDestroyXcross(int x, int y)
    {
        StartCoroutine(XBoom(x, y));

    }

    /// <summary>
    /// 3x3 blast. A negative index is bumped up by one, so at an edge the blast covers two lines;
    /// for example, x = 0 covers columns 0 and 1. Each hit waits 0.001 s, spreading the work over
    /// frames.
    /// </summary>
    IEnumerator PDestroyBomb_Coroutine(int x, int y)
    {
        for (int xx = x - 1; xx < x + 2; xx++)
        {
            if (xx < 0)
            {
                xx = xx + 1;
            }
            for (int yy = y - 1; yy < y + 2; yy++)
            {
                if (yy < 0)
                {
                    yy = yy + 1;
                }

                if (yy > 7)
                    break;
                if (xx < 8)
                {
                    if (JewelSpawner.spawn.JewelGribScript[xx, yy] != null && JewelSpawner.spawn.JewelGribScript[xx, yy].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && !GribManager.cell.GribCellObj[xx, yy].cell.isBox)
                    {
                        JewelSpawner.spawn.JewelGribScript[xx, yy].Destroy();
                        yield return new WaitForSeconds(0.001f);
                    }

                    if (GribManager.cell.GribCellObj[xx, yy])
                    {
                        GribManager.cell.GribCellObj[xx, yy].RemoveEffect();
                        yield return new WaitForSeconds(0.001f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 7x7 blast that clamps negative starts to 0; for example, x = 1 covers columns 0 to 4. It
    /// destroys jewels only and leaves cell effects alone.
    /// </summary>
    IEnumerator PDestroySuperBomb_Coroutine(int x, int y)
    {
        yield return new WaitForSeconds(0.01f);
        for (int xx = x - 3; xx < x + 4; xx++)
        {
            if (xx < 0)
            {
                xx = 0;
            }
            for (int yy = y - 3; yy < y + 4; yy++)
            {
                if (yy < 0)
                {
                    yy = 0;
                }
                if (yy > 7)
                    break;
                if (xx < 8)
                {
                    if (JewelSpawner.spawn.JewelGribScript[xx, yy] != null && JewelSpawner.spawn.JewelGribScript[xx, yy].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && !GribManager.cell.GribCellObj[xx, yy].cell.isBox)
                    {
                        JewelSpawner.spawn.JewelGribScript[xx, yy].Destroy();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 5x5 blast after a 0.01 s delay that also clears cell effects; for example, centre (6, 6)
    /// covers 4 to 7 on both axes.
    /// </summary>
    IEnumerator PDestroySuperBomb_Coroutine_55(int x, int y)
    {
        yield return new WaitForSeconds(0.01f);
        for (int xx = x - 2; xx < x + 3; xx++)
        {
            if (xx < 0)
            {
                xx = 0;
            }
            for (int yy = y - 2; yy < y + 3; yy++)
            {
                if (yy < 0)
                {
                    yy = 0;
                }
                if (yy > 7)
                    break;
                if (xx < 8)
                {
                    if (JewelSpawner.spawn.JewelGribScript[xx, yy] != null && JewelSpawner.spawn.JewelGribScript[xx, yy].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && !GribManager.cell.GribCellObj[xx, yy].cell.isBox)
                    {
                        JewelSpawner.spawn.JewelGribScript[xx, yy].Destroy();
                    }

                    if (GribManager.cell.GribCellObj[xx, yy])
                    {
                        GribManager.cell.GribCellObj[xx, yy].RemoveEffect();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 7x7 version of the blast above.
    /// </summary>
    IEnumerator PDestroySuperBomb_Coroutine_77(int x, int y)
    {
        yield return new WaitForSeconds(0.01f);
        for (int xx = x - 3; xx < x + 4; xx++)
        {
            if (xx < 0)
            {
                xx = 0;
            }
            for (int yy = y - 3; yy < y + 4; yy++)
            {
                if (yy < 0)
                {
                    yy = 0;
                }
                if (yy > 7)
                    break;
                if (xx < 8)
                {
                    if (JewelSpawner.spawn.JewelGribScript[xx, yy] != null && JewelSpawner.spawn.JewelGribScript[xx, yy].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && !GribManager.cell.GribCellObj[xx, yy].cell.isBox)
                    {
                        JewelSpawner.spawn.JewelGribScript[xx, yy].Destroy();
                    }

                    if (GribManager.cell.GribCellObj[xx, yy])
                    {
                        GribManager.cell.GribCellObj[xx, yy].RemoveEffect();
                    }
                }
            }
        }
    }
    /// <summary>
    /// The range of ±7 with clamping covers the whole 8x8 board for any centre on the board.
    /// </summary>
    IEnumerator PDestroySuperBomb_Coroutine_88(int x, int y)
    {
        yield return new WaitForSeconds(0.01f);
        for (int xx = x - 7; xx < x + 8; xx++)
        {
            if (xx < 0)
            {
                xx = 0;
            }
            for (int yy = y - 7; yy < y + 8; yy++)
            {
                if (yy < 0)
                {
                    yy = 0;
                }
                if (yy > 7)
                    break;
                if (xx < 8)
                {
                    if (JewelSpawner.spawn.JewelGribScript[xx, yy] != null && JewelSpawner.spawn.JewelGribScript[xx, yy].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON && !GribManager.cell.GribCellObj[xx, yy].cell.isBox)
                    {
                        JewelSpawner.spawn.JewelGribScript[xx, yy].Destroy();
                    }

                    if (GribManager.cell.GribCellObj[xx, yy])
                    {
                        GribManager.cell.GribCellObj[xx, yy].RemoveEffect();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Immediate ring blast: the eight cells around (x, y), not the centre, skipping CINNUMON
    /// jewels and off-board cells. Cell effects are left alone.
    /// </summary>
    public void PBoom(int x, int y)
    {
        Dropjewel();
        for (int xx = x - 1; xx <= x + 1; xx++)
        {
            for (int yy = y - 1; yy <= y + 1; yy++)
            {
                if (xx == x && yy == y)
                {
                }
                else
                {
                    if (xx >= 0 && xx < 8)
                    {
                        if (yy >= 0 && yy < 8)
                        {
                            if (JewelSpawner.spawn.JewelGribScript[xx, yy] != null)
                            {
                                if (JewelSpawner.spawn.JewelGribScript[xx, yy].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
                                    JewelSpawner.spawn.JewelGribScript[xx, yy].Destroy();
                            }
                        }
                    }
                }
            }
        }
    }

    public void PDestroyX(int x, int y)
    {
        int xx;
        int count = 0;

        for (xx = x - 1; xx < 0; xx--)
        {
            count++;
        }
    }

    /// <summary>
    /// Diagonal blast after 0.01 s, walking the four diagonals from (x, y) until each leaves the
    /// board. For example, (3, 3) hits (2,2), (1,1), (0,0), then (2,4), (1,5), (0,6), then (4,4) to
    /// (7,7), and finally (4,2), (5,1), (6,0).
    /// </summary>
    IEnumerator XBoom(int x, int y)
    {

        yield return new WaitForSeconds(0.01f);

        int yy;
        yy = y - 1;

        Dropjewel();
        for (int xx = x - 1; xx >= 0; xx--)
        {
            if (xx == x)
                continue;
            if (xx >= 0)
            {
                if (xx >= 8)
                    continue;
                if (yy < 0)
                    break;

                if (xx >= 0 && xx < 8)
                {
                    if (yy >= 0 && yy < 8)
                    {
                        if (JewelSpawner.spawn.JewelGribScript[xx, yy] != null)
                        {
                            if (JewelSpawner.spawn.JewelGribScript[xx, yy].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
                                JewelSpawner.spawn.JewelGribScript[xx, yy].Destroy();
                        }

                        if (GribManager.cell.GribCellObj[xx, yy])
                        {
                            GribManager.cell.GribCellObj[xx, yy].RemoveEffect();
                        }

                        yy--;
                    }
                }
            }
        }

        int yy1 = y + 1;
        for (int xx = x - 1; xx >= 0; xx--)
        {
            if (xx == x)
                continue;
            if (xx >= 0)
            {
                if (xx >= 8)
                    continue;

                if (yy1 >= 8)
                    break;

                if (xx >= 0 && xx < 8)
                {
                    if (yy1 >= 0 && yy1 < 8)
                    {
                        if (JewelSpawner.spawn.JewelGribScript[xx, yy1] != null)
                        {
                            if (JewelSpawner.spawn.JewelGribScript[xx, yy1].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
                                JewelSpawner.spawn.JewelGribScript[xx, yy1].Destroy();

                        }

                        if (GribManager.cell.GribCellObj[xx, yy1])
                        {
                            GribManager.cell.GribCellObj[xx, yy1].RemoveEffect();
                        }

                        yy1++;
                    }
                }
            }
        }
        int yy2 = y + 1;
        for (int xx = x + 1; xx < 8; xx++)
        {
            if (xx == x)
                continue;
            if (xx >= 8)
                break;
            if (xx >= 0)
            {
                if (yy2 >= 8)
                    break;

                if (xx >= 0 && xx < 8)
                {
                    if (yy2 >= 0 && yy2 < 8)
                    {
                        if (JewelSpawner.spawn.JewelGribScript[xx, yy2] != null)
                        {
                            if (JewelSpawner.spawn.JewelGribScript[xx, yy2].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
                                JewelSpawner.spawn.JewelGribScript[xx, yy2].Destroy();


                        }
                        if (GribManager.cell.GribCellObj[xx, yy2])
                        {
                            GribManager.cell.GribCellObj[xx, yy2].RemoveEffect();
                        }
                        yy2++;
                    }
                }
            }
        }
        int yy3 = y - 1;
        for (int xx = x + 1; xx < 8; xx++)
        {
            if (xx == x)
                continue;

            if (xx >= 8)
                break;

            if (xx >= 0)
            {

                if (yy3 < 0)
                    break;

                if (xx >= 0 && xx < 8)
                {
                    if (yy3 >= 0 && yy3 < 8)
                    {
                        if (JewelSpawner.spawn.JewelGribScript[xx, yy3] != null)
                        {
                            if (JewelSpawner.spawn.JewelGribScript[xx, yy3].jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
                                JewelSpawner.spawn.JewelGribScript[xx, yy3].Destroy();


                        }
                        if (GribManager.cell.GribCellObj[xx, yy3])
                        {
                            GribManager.cell.GribCellObj[xx, yy3].RemoveEffect();
                        }
                        yy3--;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Colour clear, started as a coroutine.
    /// </summary>
    public void PDestroyType(int type, Vector3 pos)
    {
        StartCoroutine(DestroyType(type, pos));
    }

    /// <summary>
    /// Destroys every jewel of the given type on the 8x8 board in one frame, drawing an effect from
    /// pos to each. The board is blocked until 0.2 s after the sweep.
    /// </summary>
    IEnumerator DestroyType(int type, Vector3 pos)
    {
        NoSelect.SetActive(true);
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                JewelObj ob = JewelSpawner.spawn.JewelGribScript[x, y];
                if (ob != null)
                {
                    if (ob.jewel.JewelType == type)
                    {
                        EffectSpawner.effect.MGE(pos, JewelSpawner.spawn.JewelGrib[x, y].transform.position);
                        Dropjewel();
                        JewelSpawner.spawn.JewelGribScript[x, y].Destroy();
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.2f);
        NoSelect.SetActive(false);
    }
    /// <summary>
    /// Adds time one unit per frame through TimeInc.
    /// </summary>
    public void PBonusTime(int time)
    {
        StartCoroutine(TimeInc(time));
    }

    /// <summary>
    /// Hard mode only: clears one random covered or special cell with a visual from startPos, or,
    /// when there is none, destroys one random jewel.
    /// </summary>
    public void Rainbow_DestroyObstacle(Vector3 startPos)
    {
        if (CGamePlayerMgr.GetInst().mGameMode == (int)CGamePlayerMgr.GAME_MODE.HARD)
        {

            List<CellObj> cover = GetListCellEffect();
            if (cover.Count > 0)
            {
                CellObj obj = cover[Random.Range(0, cover.Count)];
                obj.RemoveEffectDelay();
                EffectSpawner.effect.Rainbow_DestroyObstacle(startPos, GribManager.cell.GribCell[(int)obj.cell.CellPosition.x, (int)obj.cell.CellPosition.y].transform.position);
            }
            else
                destroynotempty();
        }
    }

    /// <summary>
    /// Hard mode only, and only on its first call (des becomes 1). Outside egg missions it clears a
    /// random covered cell. In egg missions it destroys a random jewel in the star's column at a
    /// lower y, falling back to a covered cell and then to a random jewel.
    /// </summary>
    public void DestroyRandom()
    {
        if (CGamePlayerMgr.GetInst().mGameMode == (int)CGamePlayerMgr.GAME_MODE.HARD)
        {
            des++;
            if (des == 1)
            {
                if (!isStar)
                {
                    List<CellObj> cover = GetListCellEffect();

                    if (cover.Count > 0)
                    {
                        CellObj obj = cover[Random.Range(0, cover.Count)];
                        obj.RemoveEffectDelay();
                        EffectSpawner.effect.Thunder(GribManager.cell.GribCell[(int)obj.cell.CellPosition.x, (int)obj.cell.CellPosition.y].transform.position);
                    }
                    else
                        destroynotempty();
                }
                else
                {
                    Vector2 pos = posUnderStar();

                    JewelObj jobj = JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y];
                    if (jobj != null && jobj != JewelStar && jobj.jewel.JewelType != (int)JewelObj.JewelType.GAMESET)
                    {
                        Dropjewel();
                        jobj.Destroy3();
                        EffectSpawner.effect.Thunder(GribManager.cell.GribCell[(int)jobj.jewel.JewelPosition.x, (int)jobj.jewel.JewelPosition.y].transform.position);
                    }
                    else
                    {
                        List<CellObj> cover = GetListCellEffect();
                        if (cover.Count > 0)
                        {
                            CellObj obj = cover[Random.Range(0, cover.Count)];

                            obj.RemoveEffectDelay();
                            EffectSpawner.effect.Thunder(GribManager.cell.GribCell[(int)obj.cell.CellPosition.x, (int)obj.cell.CellPosition.y].transform.position);
                            useItem = false;
                        }
                        else
                            destroynotempty();
                    }
                }
            }
        }
        // Schedules a refill on every call, including those that changed nothing.
        Dropjewel();




    }
    /// <summary>
    /// Same picks as DestroyRandom without the first-call guard or the thunder visuals; in the egg
    /// branch the GAMESET type is not excluded.
    /// </summary>
    void DestroyRandom_Delay()
    {
        if (CGamePlayerMgr.GetInst().mGameMode == (int)CGamePlayerMgr.GAME_MODE.HARD)
        {
            if (!isStar)
            {
                List<CellObj> cover = GetListCellEffect();

                if (cover.Count > 0)
                {
                    CellObj obj = cover[Random.Range(0, cover.Count)];
                    obj.RemoveEffectDelay();
                }
            }
            else
            {
                Vector2 pos = posUnderStar();

                JewelObj jobj = JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y];
                if (jobj != null && jobj != JewelStar)
                {
                    Dropjewel();
                    jobj.Destroy3();
                }
                else
                {
                    List<CellObj> cover = GetListCellEffect();
                    if (cover.Count > 0)
                    {
                        CellObj obj = cover[Random.Range(0, cover.Count)];

                        obj.RemoveEffectDelay();
                    }
                }
            }
        }
        Dropjewel();

    }
    /// <summary>
    /// Cells with any effect or a cell type above 1, scanned row by row over the 8x8 board.
    /// </summary>
    List<CellObj> GetListCellEffect()
    {
        List<CellObj> cobjs = new List<CellObj>();
        for (int y = 0; y < 8; y++)
        {
            for (int x = 0; x < 8; x++)
            {
                CellObj cobj = GribManager.cell.GribCellObj[x, y];
                if (cobj != null)
                {
                    if (cobj.cell.CellEffect > 0 || cobj.cell.CellType > 1)
                    {
                        cobjs.Add(cobj);
                    }
                }
            }
        }
        return cobjs;
    }


    void RescueCheckAttack()
    {
        if (isRescueEgg)
        {
            CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER1_CRASH);
        }
        else
        {
            CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER1_CRASH);
        }
    }
    /// <summary>
    /// Ten seconds of fever: combo counting on, backgrounds dimmed, 30 extra combo score per chain.
    /// From level 300 the timer also stops and the stop variants play. FeverSetoff restores
    /// everything afterwards.
    /// </summary>
    IEnumerator Co_ShowFeverTime()
    {
        tFeverTimeScore = 30;
        isFever = true;
        isComboTime = true;
        SoundController.Sound.FeverTime();
        topBackSprite.color = new Color(0.2f, 0.2f, 0.2f);
        bottomBackSprite.color = new Color(0.2f, 0.2f, 0.2f);
        FeverText.SetActive(false);
        FeverText.SetActive(true);
        if (lv >= 300)
        {
            Timer.timer.state = false;
            // feverphase3
            timeStopFever.SetActive(false);
            timeStopFever.SetActive(true);

            FeverTime_Stop.SetActive(false);
            FeverTime_Stop.SetActive(true);
        }
        else
        {
            FeverTime.SetActive(false);
            FeverTime.SetActive(true);
        }
        yield return new WaitForSeconds(10.0f);
        FeverSetoff();
        StopCoroutine(Co_ShowFeverTime());
        feverCoroutine = null;
    }

    /// <summary>
    /// Stopping the old coroutine skips its FeverSetoff, so a new fever started during one simply
    /// restarts the ten seconds.
    /// </summary>
    public void ShowFeverTime()
    {
        if (feverCoroutine != null)
        {
            StopCoroutine(feverCoroutine);
            feverCoroutine = null;
        }
        feverCoroutine = StartCoroutine(Co_ShowFeverTime());
    }

    /// <summary>
    /// Restarts the timer and resets the fever bonuses and colours; tFeverTimeScore goes back to 0.
    /// </summary>
    private void FeverSetoff()
    {
        Timer.timer.state = true;
        isComboTime = false;
        fever_attack = 10;
        spboss_fever_attack = 2;
        tFeverTimeScore = 0;
        isFever = false;
        FeverTime.SetActive(false);
        FeverTime_Stop.SetActive(false);
        topBackSprite.color = new Color(1.0f, 1.0f, 1.0f);
        bottomBackSprite.color = new Color(1.0f, 1.0f, 1.0f);
        //feverphase1 배경 변화

    }
    /// <summary>
    /// In mega stages every attack becomes sp-boss damage after 0.2 s. Elsewhere the character
    /// plays attack animation i.
    /// </summary>
    void CharacterAttack(int i)
    {
        if (isMegaStage)
        {
            SPBossDamageInvoke();
            return;
        }

        EffectSpawner.effect.mpCharacter.setState(CCharacter.STATE.ATTACK);
        EffectSpawner.effect.mpCharacter.SetAttackNum(i);
        EffectSpawner.effect.mpCharacter.StartEvent();

    }
    public void SPBossDamageInvoke_Egg()
    {
        Invoke("SpBossDemage", 0.2f);
    }
    public void SPBossDamageInvoke()
    {
        Invoke("SpBossDemage", 0.2f);
    }

    public void SPBossDamageInvoke_Skill()
    {
        Invoke("SpBossDemage_Skill", 0.2f);
    }


    /// <summary>
    /// Called by name through Invoke; it restarts the attack effect, plays the damage sound and
    /// runs the boss damage state.
    /// </summary>
    public void SpBossDemage()
    {
        SetAttackEffect();
        SoundController.Sound.Battle_SpBossDamageFx();
        EffectSpawner.effect.MonsterClone.setState(CMonster.STATE.DAMAGE);
        EffectSpawner.effect.MonsterClone.StartEvent();
    }

    /// <summary>
    /// Same as SpBossDemage without the sound, for rapid repeated skill hits.
    /// </summary>
    public void SpBossDemage_Skill()
    {
        SetAttackEffect();
        EffectSpawner.effect.MonsterClone.setState(CMonster.STATE.DAMAGE);
        EffectSpawner.effect.MonsterClone.StartEvent();
    }

    public void NetCharacterDamage()
    {
        SetAttackEffect();
        SoundController.Sound.Battle_EnemyDamageFx();
    }

    public void NetCharacterAttack()
    {
        SoundController.Sound.Battle_myDamageFx();
    }

    /// <summary>
    /// Starts the bonus-block resolver after 0.3 s, not the normal chain resolver.
    /// </summary>
    public void FindChainBlock_co()
    {
        StartCoroutine(FindChainBonusBlock(0.3f));
    }

    /// <summary>
    /// Helper-block release. Every selected jewel is destroyed as an obstacle hit for a flat 10
    /// combo, whatever the chain size and with no mission damage dispatch. It then does the same
    /// end-of-gesture reset as the other resolvers.
    /// </summary>
    public IEnumerator FindChainHelperBlock(float time = 0.0f)
    {
        yield return new WaitForSeconds(time);
        isMissionBlockDestroy = false;

        Transform jewels_transform = jewels.transform;


        TouchCheck();
        CheckLoveSkill();
        CheckMaruSkill();

        int comboinc = 0;
        comboinc = 10;
        EffectSpawner.effect.ComBoInc(comboinc);
        IngameManager.mm.shake = 0.3f;

        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
            {
                JewelObj jewelObj = jewels_transform.GetChild(i).GetComponent<JewelObj>();
                jewelObj.Destroy_Obstacle();

            }
        }
        //끝난 후 처리할 일들
        CheckGravityBlockGen();
        GribManager.cell.CrystalCellConquer();

        if (isTutorial)
            ContorllerTutorial.controllerTutorial.Next();

        ChainOff();
        useItem = false;
        Pointer = null;
        Selected = null;

        for (int i = 0; i < rJewelBlocks.Count; i++)
        {
            if (rJewelBlocks[i] != null)
            {
                rJewelBlocks[i].jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;
            }
        }
    }

    /// <summary>
    /// Bonus-block release. Combo gain grows with the chain: 10, 30, 40, 50 and 70 for 1, 2, 3, 4
    /// and 5+. From 3 up, only the first selected jewel in child order carries the CHAIN power; the
    /// rest get 0. Chains of 2 or more show the critical banner.
    /// </summary>
    public IEnumerator FindChainBonusBlock(float time = 0.0f)
    {
        yield return new WaitForSeconds(time);
        isMissionBlockDestroy = false;

        Transform jewels_transform = jewels.transform;
        // CountChain also updates rainbowProb_chain as a side effect.
        int chain = CountChain();
        if (chain > 0)
        {
            TouchCheck();
            CheckLoveSkill();
            CheckMaruSkill();

            int buff = 0;
            int cageDamage = 0;

            int comboinc = 0;
            if (chain == 1)
            {
                comboinc = 10;
                EffectSpawner.effect.ComBoInc(comboinc);
                IngameManager.mm.shake = 0.3f;
                for (int i = 0; i < jewels_transform.GetChildCount(); i++)
                {
                    if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                    {
                        JewelObj jewelObj = jewels_transform.GetChild(i).GetComponent<JewelObj>();

                        jewelObj.Destroy_Obstacle();
                    }
                }
            }
            else if (chain == 2)
            {
                TouchCheck();

                comboinc = 30;
                EffectSpawner.effect.ComBoInc(comboinc);
                IngameManager.mm.shake = 0.3f;
                for (int i = 0; i < jewels_transform.GetChildCount(); i++)
                {
                    if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                    {
                        JewelObj jewelObj = jewels_transform.GetChild(i).GetComponent<JewelObj>();
                        // A chain of 2 gives every selected jewel CHAIN2 and the super effect.
                        jewelObj.superEffect = true;

                        jewelObj.jewel.JewelPower = (int)JewelObj.JewelSkill.CHAIN2;
                        jewelObj.Destroy_Obstacle();
                    }
                }
                mpCriticalInstance.gameObject.SetActive(true);
                mpCriticalInstance.SetCritical(chain);

            }
            else if (chain == 3)
            {
                TouchCheck();

                comboinc = 40;
                EffectSpawner.effect.ComBoInc(comboinc);
                IngameManager.mm.shake = 0.3f;

                bool bb = false;
                for (int i = 0; i < jewels_transform.GetChildCount(); i++)
                {
                    if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                    {
                        JewelObj jewelObj = jewels_transform.GetChild(i).GetComponent<JewelObj>();

                        if (!bb)
                        {
                            jewelObj.jewel.JewelPower = (int)JewelObj.JewelSkill.CHAIN3;
                            bb = true;
                        }
                        else
                        {
                            jewelObj.jewel.JewelPower = 0;
                        }

                        jewelObj.Destroy_Obstacle();
                    }
                }
                mpCriticalInstance.gameObject.SetActive(true);
                mpCriticalInstance.SetCritical(chain);


            }
            else if (chain == 4)
            {
                TouchCheck();

                comboinc = 50;
                EffectSpawner.effect.ComBoInc(comboinc);
                IngameManager.mm.shake = 0.3f;
                bool bb = false;
                for (int i = 0; i < jewels_transform.GetChildCount(); i++)
                {
                    if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                    {
                        JewelObj jewelObj = jewels_transform.GetChild(i).GetComponent<JewelObj>();


                        if (!bb)
                        {
                            jewelObj.jewel.JewelPower = (int)JewelObj.JewelSkill.CHAIN4;
                            bb = true;
                        }
                        else
                            jewelObj.jewel.JewelPower = 0;

                        jewelObj.Destroy_Obstacle();
                    }
                }
                mpCriticalInstance.gameObject.SetActive(true);
                mpCriticalInstance.SetCritical(chain);


            }
            else if (chain >= 5)
            {
                TouchCheck();

                comboinc = 70;
                EffectSpawner.effect.ComBoInc(comboinc);
                IngameManager.mm.shake = 0.3f;

                bool bb = false;
                for (int i = 0; i < jewels_transform.GetChildCount(); i++)
                {
                    if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                    {
                        JewelObj jewelObj = jewels_transform.GetChild(i).GetComponent<JewelObj>();
                        if (!bb)
                        {
                            jewelObj.jewel.JewelPower = (int)JewelObj.JewelSkill.CHAIN5;
                            bb = true;
                        }
                        else
                            jewelObj.jewel.JewelPower = 0;

                        jewelObj.Destroy_Obstacle();
                    }
                }
                mpCriticalInstance.gameObject.SetActive(true);
                mpCriticalInstance.SetCritical(chain);


            }
            SoundController.Sound.BlockRemove();

            CouponBlockGen();

            switch (missionType)
            {
                case 1:

                    if (isDestroyCell)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER1_CRASH);
                        isDestroyCell = false;
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER1_CRASH);
                    }
                    break;
                case 2:
                    // Egg missions wait 0.4 s before the attack animation; other missions attack
                    // at once.
                    yield return new WaitForSeconds(0.4f);

                    if (isRescueEgg)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER1_CRASH);
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER1_CRASH);
                    }

                    break;
            }

            CheckGravityBlockGen();
            GribManager.cell.CrystalCellConquer();

            if (isTutorial)
            {
                ContorllerTutorial.controllerTutorial.Next();
            }
        }
        ChainOff();
        useItem = false;
        Pointer = null;
        Selected = null;

        for (int i = 0; i < rJewelBlocks.Count; i++)
        {
            if (rJewelBlocks[i] != null)
            {
                rJewelBlocks[i].jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;
            }
        }
    }

    /// <summary>
    /// Normal release. Chains below 3 only reset state. Bands 3-4, 5-6, 7 and 8+ each add combo
    /// score, destroy the selection and apply mission progress. Escape gauge gains are 7, 12, 17
    /// and 30 plus fever_attack; sp-boss damage is 1 to 4 plus spboss_fever_attack; battles send
    /// the chain size.
    /// </summary>
    public IEnumerator FindChainBlock(float time = 0.0f)
    {
        yield return new WaitForSeconds(time);
        isMissionBlockDestroy = false;

        Transform jewels_transform = jewels.transform;
        int chain = CountChain();
        List<JewelObj> jobj = new List<JewelObj>();

        if (chain >= 3 && chain < 5)
        {
            ComboCheck();
            TouchCheck();
            CheckLoveSkill();
            CheckMaruSkill();

            EffectSpawner.effect.ComBoInc(tFeverTimeScore);
            IngameManager.mm.shake = 0.3f;

            for (int i = 0; i < jewels_transform.GetChildCount(); i++)
            {
                if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                {
                    // A rainbow in the selection triggers a colour spread after the chain.
                    if (!isRainbowCheck && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.isRainbow)
                        isRainbowCheck = true;

                    jobj.Add(jewels_transform.GetChild(i).GetComponent<JewelObj>());
                }
            }

            if (isRainbowCheck)
            {
                isRainbowCheck = false;
                // jobj[0] is the first selected jewel in child order; while rainbows copy the
                // touched colour, its type is that colour.
                StartCoroutine(RainbowColorChange(jobj[0].jewel.JewelType, 7));
                EffectSpawner.effect.SetRainbowDestroyEffect(jobj[0].transform.position);
            }

            foreach (var item in jobj)
            {
                if (!isRainbowCheck)
                    item.Destroy2();
                else
                    item.Destroy_isRainbow();
            }

            SoundController.Sound.BlockRemove();

            CouponBlockGen();

            switch (missionType)
            {
                case 0:
                    Buffs[0].SetActive(false);
                    Buffs[0].SetActive(true);
                    SoundController.Sound.EscapeGagueup();

                    // For example, a 3-chain during fever adds 7 + 10 = 17 to the escape gauge.
                    EffectSpawner.effect.CageHpSet(7 + fever_attack);
                    break;
                case 1:

                    if (isDestroyCell)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER1_CRASH);
                        isDestroyCell = false;
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER1_CRASH);
                    }
                    break;
                case 2:
                    yield return new WaitForSeconds(0.4f);

                    if (isRescueEgg)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER1_CRASH);
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER1_CRASH);
                    }

                    break;

                case 3:
                    if (isMissionBlockDestroy)
                    {
                        Debug.Log("IsMissionBlockDestroy");
                        Buffs[0].SetActive(false);
                        Buffs[0].SetActive(true);
                        SoundController.Sound.EscapeGagueup();
                        EffectSpawner.effect.CageHpSet();
                    }
                    else
                    {
                        EffectSpawner.effect.CageHpSet();
                    }
                    break;

                case 4:
                    Invoke("SpBossDemage", 0.3f);
                    SoundController.Sound.EscapeGagueup();
                    SoundController.Sound.blockseven();
                    EffectSpawner.effect.SpBossHpSet(1 + spboss_fever_attack);

                    break;

                // Net battle: the chain size goes to SetAttackSync, which counts it as damage only
                // in time-type battles.
                case 5:

                    Invoke("NetCharacterDamage", 0.3f);
                    SetAttackSync(chain);

                    break;
                case 6:
                    Invoke("NetCharacterDamage", 0.3f);
                    if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKNET)
                        SetAttackSync(chain);
                    else
                        SetAttackSync_Bot(chain);

                    break;

            }
            // Ends any cro skill state left from aiming.
            EffectSpawner.effect.CroSkill_False();

            CheckGravityBlockGen();
            GribManager.cell.CrystalCellConquer();


            // Rainbow roll. For example, rainbowProb 10 with a 6-chain (15) gives 25 >
            // Random.Range(0, 100), about a 25 percent chance; chains of 8 or more always succeed.
            // The value 33 asks for one rainbow through the effect path.
            if (!isTutorial)
            {
                if (rainbow_block == 1)
                {
                    if (rainbowProb + rainbowProb_chain > Random.Range(0, 100))
                    {
                        MakeRainbowJewel(33);
                    }
                }
            }
            if (isTutorial)
            {
                ContorllerTutorial.controllerTutorial.Next();
            }
        }
        // The 5-6 band adds 10 + tFeverTimeScore combo score and shows the first chain text.
        if (chain >= 5 && chain <= 6)
        {

            if (isTutorial)
            {
                ContorllerTutorial.controllerTutorial.Next();


            }
            TouchCheck();
            ComboCheck();
            CheckLoveSkill();
            CheckMaruSkill();

            IngameManager.mm.shake = 0.4f;
            EffectSpawner.effect.ComBoInc(10 + tFeverTimeScore);


            for (int i = 0; i < jewels_transform.GetChildCount(); i++)
            {
                if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                {
                    if (!isRainbowCheck && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.isRainbow)
                        isRainbowCheck = true;

                    jobj.Add(jewels_transform.GetChild(i).GetComponent<JewelObj>());
                }
            }

            if (isRainbowCheck)
            {
                isRainbowCheck = false;
                StartCoroutine(RainbowColorChange(jobj[0].jewel.JewelType, 9));
                EffectSpawner.effect.SetRainbowDestroyEffect(jobj[0].transform.position);
            }

            foreach (var item in jobj)
            {
                if (!isRainbowCheck)
                    item.Destroy2();
                else
                    item.Destroy_isRainbow();
            }

            SoundController.Sound.BlockRemove();
            SoundController.Sound.GoodSound();
            chainTest(0);
            CouponBlockGen();

            switch (missionType)
            {
                case 0:
                    Buffs[0].SetActive(false);
                    Buffs[0].SetActive(true);
                    SoundController.Sound.EscapeGagueup();

                    EffectSpawner.effect.CageHpSet(12 + fever_attack);
                    break;
                case 1:

                    if (isDestroyCell)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER2_CRASH);
                        isDestroyCell = false;
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER2_CRASH);
                    }
                    break;
                case 2:
                    yield return new WaitForSeconds(0.4f);
                    if (isRescueEgg)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER2_CRASH);
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER2_CRASH);
                    }

                    break;

                case 3:
                    if (isMissionBlockDestroy)
                    {
                        Debug.Log("IsMissionBlockDestroy");
                        Buffs[0].SetActive(false);
                        Buffs[0].SetActive(true);
                        SoundController.Sound.EscapeGagueup();
                        EffectSpawner.effect.CageHpSet();
                    }
                    else
                    {
                        EffectSpawner.effect.CageHpSet();
                    }
                    break;
                case 4:
                    Invoke("SpBossDemage", 0.3f);
                    SoundController.Sound.EscapeGagueup();
                    SoundController.Sound.blockseven();
                    EffectSpawner.effect.SpBossHpSet(2 + spboss_fever_attack);

                    break;

                case 5:

                    Invoke("NetCharacterDamage", 0.3f);
                    SetAttackSync(chain);

                    break;
                case 6:
                    Invoke("NetCharacterDamage", 0.3f);
                    if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKNET)
                        SetAttackSync(chain);
                    else
                        SetAttackSync_Bot(chain);

                    break;

            }


            CheckGravityBlockGen();
            GribManager.cell.CrystalCellConquer();
            if (!isTutorial)
            {
                if (rainbow_block == 1)
                {
                    if (rainbowProb + rainbowProb_chain > Random.Range(0, 100))
                    {
                        MakeRainbowJewel(33);
                    }
                }
            }
        }
        // A chain of exactly 7 also turns the released jewel into a bonus block in move missions.
        // GenBonusBlock runs before the collection loop and clears that jewel's Selected flag, so
        // it survives the chain.
        if (chain == 7)
        {
            if (isTutorial)
            {
                ContorllerTutorial.controllerTutorial.Next();
            }
            TouchCheck();
            GenBonusBlock();
            ComboCheck();
            CheckLoveSkill();
            CheckMaruSkill();


            IngameManager.mm.shake = 0.5f;
            EffectSpawner.effect.ComBoInc(20 + tFeverTimeScore);


            for (int i = 0; i < jewels_transform.GetChildCount(); i++)
            {
                if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                {
                    if (!isRainbowCheck && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.isRainbow)
                        isRainbowCheck = true;

                    jobj.Add(jewels_transform.GetChild(i).GetComponent<JewelObj>());
                }
            }

            if (isRainbowCheck)
            {
                isRainbowCheck = false;
                StartCoroutine(RainbowColorChange(jobj[0].jewel.JewelType, 10));
                EffectSpawner.effect.SetRainbowDestroyEffect(jobj[0].transform.position);
            }

            foreach (var item in jobj)
            {
                if (!isRainbowCheck)
                    item.Destroy2();
                else
                    item.Destroy_isRainbow();
            }
            SoundController.Sound.BlockRemove();
            SoundController.Sound.GreatSound();
            chainTest(1);
            CouponBlockGen();

            switch (missionType)
            {
                case 0:
                    Buffs[1].SetActive(false);
                    Buffs[1].SetActive(true);
                    SoundController.Sound.EscapeGagueup();
                    EffectSpawner.effect.CageHpSet(17 + fever_attack);
                    break;
                case 1:

                    if (isDestroyCell)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER3_CRASH);
                        isDestroyCell = false;
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER3_CRASH);
                    }
                    break;
                case 2:
                    yield return new WaitForSeconds(0.4f);
                    if (isRescueEgg)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER3_CRASH);
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER3_CRASH);
                    }

                    break;

                case 3:
                    if (isMissionBlockDestroy)
                    {
                        Buffs[0].SetActive(false);
                        Buffs[0].SetActive(true);
                        SoundController.Sound.EscapeGagueup();
                        EffectSpawner.effect.CageHpSet();
                    }
                    else
                    {
                        EffectSpawner.effect.CageHpSet();
                    }
                    break;

                case 4:
                    Invoke("SpBossDemage", 0.3f);
                    SoundController.Sound.EscapeGagueup();
                    SoundController.Sound.blockseven();
                    EffectSpawner.effect.SpBossHpSet(3 + spboss_fever_attack);

                    break;

                case 5:

                    Invoke("NetCharacterDamage", 0.3f);
                    SetAttackSync(chain);

                    break;
                case 6:
                    Invoke("NetCharacterDamage", 0.3f);
                    if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKNET)
                        SetAttackSync(chain);
                    else
                        SetAttackSync_Bot(chain);
                    break;
            }
            CheckGravityBlockGen();
            GribManager.cell.CrystalCellConquer();


            if (!isTutorial)
            {
                if (rainbow_block == 1)
                {
                    if (rainbowProb + rainbowProb_chain > Random.Range(0, 100))
                    {
                        MakeRainbowJewel(33);
                    }
                }
            }
        }

        // Chains above 7 start fever in missions 0, 3, 4, 5 and 6 and add 50 + tFeverTimeScore
        // combo score.
        if (chain > 7)
        {
            TouchCheck();
            if (isTutorial)
            {
                ContorllerTutorial.controllerTutorial.Next();
            }
            GenBonusBlock();
            ComboCheck();
            CheckLoveSkill();
            CheckMaruSkill();

            CouponBlockGen();

            if (missionType == 0 || missionType == 3 || missionType == 4 || missionType == 5 || missionType == 6)
                ShowFeverTime();
            EffectSpawner.effect.ComBoInc(50 + tFeverTimeScore);
            for (int i = 0; i < jewels_transform.GetChildCount(); i++)
            {
                if (jewels_transform.GetChild(i).GetComponent<JewelObj>().Selected)
                {
                    if (!isRainbowCheck && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.isRainbow)
                        isRainbowCheck = true;

                    jobj.Add(jewels_transform.GetChild(i).GetComponent<JewelObj>());
                }
            }

            if (isRainbowCheck)
            {
                isRainbowCheck = false;
                StartCoroutine(RainbowColorChange(jobj[0].jewel.JewelType, 12));
                EffectSpawner.effect.SetRainbowDestroyEffect(jobj[0].transform.position);
            }

            foreach (var item in jobj)
            {
                if (!isRainbowCheck)
                    item.Destroy2();
                else
                    item.Destroy_isRainbow();
            }

            SoundController.Sound.BlockRemove();

            IngameManager.mm.shake = 0.7f;
            SoundController.Sound.FantasticSound();
            chainTest(2);


            switch (missionType)
            {
                case 0:
                    Buffs[2].SetActive(false);
                    Buffs[2].SetActive(true);
                    SoundController.Sound.EscapeGagueup();
                    SoundController.Sound.blockseven();
                    EffectSpawner.effect.CageHpSet(30 + fever_attack);
                    break;
                case 1:

                    if (isDestroyCell)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER3_CRASH);
                        isDestroyCell = false;
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER3_CRASH);
                    }
                    break;

                case 2:
                    yield return new WaitForSeconds(0.4f);
                    if (isRescueEgg)
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.MONSTER3_CRASH);
                    }
                    else
                    {
                        CharacterAttack((int)CCharacter.ATTACKNUM.NONMONSTER3_CRASH);
                    }
                    break;
                case 3:
                    if (isMissionBlockDestroy)
                    {
                        Buffs[0].SetActive(false);
                        Buffs[0].SetActive(true);
                        SoundController.Sound.EscapeGagueup();
                        EffectSpawner.effect.CageHpSet();
                    }
                    else
                    {
                        EffectSpawner.effect.CageHpSet();
                    }
                    break;

                case 4:
                    Invoke("SpBossDemage", 0.3f);
                    SoundController.Sound.EscapeGagueup();
                    SoundController.Sound.blockseven();
                    EffectSpawner.effect.SpBossHpSet(4 + spboss_fever_attack);
                    break;

                case 5:
                    // A net-battle chain above 7 also raises the obstacle flag carried by every
                    // later sync.
                    isBattleObstacle = 1;
                    Invoke("NetCharacterDamage", 0.3f);
                    SetAttackSync(chain);

                    break;
                case 6:
                    Invoke("NetCharacterDamage", 0.3f);
                    if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKNET)
                        SetAttackSync(chain);
                    else
                        SetAttackSync_Bot(chain);
                    break;
            }


            CheckGravityBlockGen();
            GribManager.cell.CrystalCellConquer();
            if (!isTutorial)
            {
                if (rainbow_block == 1)
                {
                    if (rainbowProb + rainbowProb_chain > Random.Range(0, 100))
                    {
                        MakeRainbowJewel(33);
                    }
                }
            }

        }
        // End of gesture for every chain size: clear selections, unlock input, forget the touched
        // jewels and return rainbows to RAINBOW.
        ChainOff();
        useItem = false;
        Pointer = null;
        Selected = null;

        for (int i = 0; i < rJewelBlocks.Count; i++)
        {
            if (rJewelBlocks[i] != null)
            {
                rJewelBlocks[i].jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;
            }
        }

        // Fever roll after every normal release in missions 0, 3 and 4, even chains below 3; for
        // example, feverProb 3 gives 3 percent per release.
        if (missionType == 0 || missionType == 3 || missionType == 4)
        {
            if (feverProb > Random.Range(0, 100))
                ShowFeverTime();
        }
    }

    /// <summary>
    /// While a gravity change is active, each call uses one of gravityMoveCount moves, and the last
    /// one restores the saved direction. The count is not refilled here.
    /// </summary>
    private void CheckGravityChange()
    {
        if (isGravityChanged)
        {
            if (gravityMoveCount >= 1)
            {
                gravityMoveCount--;

                if (gravityMoveCount <= 0)
                {
                    //OFF
                    ReturnGravity();
                }
            }
        }
    }

    /// <summary>
    /// Half of all calls request a gravity block when none is present: Random.Range(0, 10) &lt; 5
    /// holds for 5 of its 10 values.
    /// </summary>
    private void CheckGravityBlockGen()
    {
        if (!SpawnController.spawnCon.isGravityBlock)
        {
            if (Random.Range(0, 10) < 5)
            {
                SpawnController.spawnCon.isGravityChangeBlockGen = true;
            }
        }
    }

    /// <summary>
    /// Coupon block roll outside battles and tutorials while none is pending and the round's coupon
    /// count is under its limit. The chance is ChickenIValue out of 300; for example, 15 gives 5
    /// percent, and the Maru multiplier 5 makes it 25 percent.
    /// </summary>
    private void CouponBlockGen()
    {
        int getcount = EffectSpawner.effect.GetRoundChickencount();
        int resultChickenLimit = EffectSpawner.effect.ChickenILimit;
        if (missionType < 5 && !SpawnController.spawnCon.isCouponBlock && getcount < resultChickenLimit && !isTutorial)
        {
            if (Random.Range(0, 300) < EffectSpawner.effect.ChickenIValue)
            {
                SpawnController.spawnCon.isCouponBlockGen = true;
            }
        }
    }

    /// <summary>
    /// Restarts the chain text with sprite index i; ChainedText must have at least i + 1 entries.
    /// </summary>
    public void chainTest(int i)
    {
        ChainedEffect.SetActive(true);
        ChainedEffect.GetComponent<SpriteRenderer>().sprite = ChainedText[i];
    }
    /// <summary>
    /// Counts the selected children of jewels and sets the rainbow bonus: up to 4 gives 0, 5 gives
    /// 5, 6 gives 15, 7 gives 50, and 8 or more gives 100.
    /// </summary>
    int CountChain()
    {
        Transform jewels_transform = jewels.transform;
        int result = 0;
        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            if (jewels.transform.GetChild(i).GetComponent<JewelObj>().Selected)
            {
                result = result + 1;
            }
        }
        if (result <= 4)
        {
            rainbowProb_chain = 0;
        }
        else if (result == 5)
        {
            rainbowProb_chain = 5;
        }
        else if (result == 6)
        {
            rainbowProb_chain = 15;
        }
        else if (result == 7)
        {
            rainbowProb_chain = 50;
        }
        else if (result >= 8)
        {
            rainbowProb_chain = 100;
        }
        return result;
    }

    /// <summary>
    /// Destroys every jewel of the given type, adds 2 to the escape gauge per jewel in mission 0
    /// (e.g. 9 jewels add 18) and refreshes mission bars one second later. The enhanced sound plays
    /// when the rufi character's slotCnt is above 3 or in event stages.
    /// </summary>
    public void magicSkillShot(int type)                // 마그렛 스킬 
    {
        int cnt = 0;

        JewelSpawner.spawn.isTouched = false;
        EffectSpawner.effect.bottomskillLock();

        Transform jewels_transform = jewels.transform;

        IngameManager.mm.shake = 0.25f;
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_RUFI].slotCnt > 3 || isEventStage)
        {
            SoundController.Sound.Dralelor_Magic_SkillSoundFx();
        }
        else
        {
            SoundController.Sound.MagicSkillFx();
        }
        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType == type)
            {
                cnt++;
                jewels_transform.GetChild(i).GetComponent<JewelObj>().Destroy_SameBlock();
            }
        }
        useItem = false;
        ChainOff();

        if (missionType == 0)
        {
            EffectSpawner.effect.CageHpSet(cnt * 2);
        }

        Invoke("sethp", 1.0f);
    }

    /// <summary>
    /// Refreshes the monster bar for missions above 0 other than the block mission, and the cage
    /// gauge for the block mission; mission 0 gets nothing.
    /// </summary>
    void sethp()
    {
        if (missionType > 0 && missionType != (int)MissionType.BLOCK_MISSION)
        {
            EffectSpawner.effect.MonsterHPset();
        }
        else if (missionType == (int)MissionType.BLOCK_MISSION)
        {
            EffectSpawner.effect.CageHpSet();
        }

    }


    // BLOCK RING ON
    public void magicTESTeffect(int type)
    {
        // Turns on the ring (child 3) of every jewel of the given type and locks input; the ring
        // marks targets for the later shot, and magicTESTeffectREfalse unlocks.
        Transform jewels_transform = jewels.transform;

        for (int i = 0; i < jewels.transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType == type)
            {
                jewels_transform.GetChild(i).GetChild(3).gameObject.SetActive(true);
            }
        }
        useItem = true;
    }

    // BLOCK RING OFF
    public void magicTESTeffectRE(int type)
    {
        // Turns the rings of one type off again, leaving CINNUMON jewels as they are and input
        // locked.
        Transform jewels_transform = jewels.transform;

        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType == type && jewels.transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                jewels_transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears every ring without changing useItem.
    /// </summary>
    public void BlockRingSetoff()
    {
        Transform jewels_transform = jewels.transform;
        for (int i = 0; i < jewels.transform.GetChildCount(); i++)
        {
            jewels_transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Clears every ring and unlocks input.
    /// </summary>
    public void magicTESTeffectREfalse()
    {
        Transform jewels_transform = jewels.transform;

        useItem = false;
        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            jewels_transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Child 3 of a jewel is the target marker that every shot method scans for; this sets it on
    /// one jewel.
    /// </summary>
    public void colMissileItem(GameObject obj)
    {
        Transform t = obj.transform;
        t.GetChild(3).gameObject.SetActive(true);
    }

    public void colMissileItemColliderClose(GameObject obj)
    {
        Transform t = obj.transform;
        t.GetChild(3).gameObject.SetActive(false);
    }

    /// <summary>
    /// CROSKILL USE 
    /// </summary>
    public void ShotCola()
    {
        // Cola shot: destroys every marked jewel except CINNUMON. Missions above 3 take sp-boss
        // damage, mission 0 gains 2 gauge per jewel, and the bars refresh 0.5 s later. The
        // enhanced after-sound needs the hani character's slotCnt above 3 or an event stage.
        JewelSpawner.spawn.isTouched = false;
        int cnt = 0;
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_HANI].slotCnt > 3 || isEventStage)
        {
            SoundController.Sound.Dralelor_Cro_SkillSoundFx_after();
        }
        Transform jewels_transform = jewels.transform;
        IngameManager.mm.shake = 0.5f;
        for (int i = 0; i < jewels.transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetChild(3).gameObject.active && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                Dropjewel();
                jewels_transform.GetChild(i).GetComponent<JewelObj>().Destroy2();
                cnt++;
            }
        }
        useItem = false;

        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }

        if (missionType == 0)
        {
            EffectSpawner.effect.CageHpSet(cnt * 2);
        }

        Invoke("sethp", 0.5f);
        ChainOff();
    }

    /// <summary>
    /// Bolt shot: same target scan as ShotCola, with the sound chosen by the cookie character's
    /// slotCnt; selection is not cleared here.
    /// </summary>
    public void ShotBolt()
    {
        int cnt = 0;
        JewelSpawner.spawn.isTouched = false;
        Transform jewels_transform = jewels.transform;

        IngameManager.mm.shake = 0.5f;
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_COOKIE].slotCnt > 3 || isEventStage)
        {

            SoundController.Sound.Dralelor_Bolt_SkillSoundFx();
        }
        else
        {
            SoundController.Sound.BoltSkillFx();
        }
        for (int i = 0; i < jewels.transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetChild(3).gameObject.active && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                Dropjewel();

                jewels.transform.GetChild(i).GetComponent<JewelObj>().Destroy2();
                cnt++;
            }
        }
        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }

        if (missionType == 0)
        {
            EffectSpawner.effect.CageHpSet(cnt * 2);
        }

        Invoke("sethp", 0.5f);
        useItem = false;

    }
    /// <summary>
    /// Same scan and rewards as ShotBolt without sound.
    /// </summary>
    public void ShotBike()
    {
        int cnt = 0;
        JewelSpawner.spawn.isTouched = false;
        Transform jewels_transform = jewels.transform;
        IngameManager.mm.shake = 0.5f;
        for (int i = 0; i < jewels.transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetChild(3).gameObject.active && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                Dropjewel();

                jewels.transform.GetChild(i).GetComponent<JewelObj>().Destroy2();
                cnt++;
            }
        }
        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }
        if (missionType == 0)
        {
            EffectSpawner.effect.CageHpSet(cnt * 2);
        }

        Invoke("sethp", 0.5f);
        useItem = false;
    }

    public void BoombItem(GameObject obj)
    {
        obj.transform.GetChild(3).gameObject.SetActive(true);
    }

    public void BoombItemColliderClose(GameObject obj)
    {
        obj.transform.GetChild(3).gameObject.SetActive(false);
    }
    /// <summary>
    /// Big bomb: each marked jewel runs its own FindBombArea, then missions above 3 take boss
    /// damage and the bars refresh 0.5 s later. The gauge bonus is not applied here.
    /// </summary>
    public void ShotBoomb(JewelObj pointer)
    {
        JewelSpawner.spawn.isTouched = false;

        EffectSpawner.effect.bottomskillLock();
        IngameManager.mm.shake = 0.5f;
        SoundController.Sound.BombAttackFx();
        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetChild(3).gameObject.active && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                Dropjewel();
                jewels.transform.GetChild(i).GetComponent<JewelObj>().FindBombArea();
            }
        }
        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }
        Invoke("sethp", 0.5f);
        useItem = false;

    }

    /// <summary>
    /// Shows the chain link (child 2) on selected jewels that have neighbours.
    /// </summary>
    public void FindChainEffect()
    {
        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            if (jewels.transform.GetChild(i).GetComponent<JewelObj>().Selected)
            {
                if (jewels.transform.GetChild(i).GetComponent<JewelObj>().Neighbors.Count > 0)
                    jewels.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Deselects every jewel, ends the hold and restarts the hint timer; called at the end of every
    /// gesture and shot.
    /// </summary>
    public void ChainOff()
    {
        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            jewels_transform.GetChild(i).GetComponent<JewelObj>().setSelected(false);
        }
        ishold = false;
        Supporter.sp.RefreshTime();
    }

    /// <summary>
    /// Cells with type 1 or more that currently hold a jewel, scanned row by row.
    /// </summary>
    List<CellObj> getListNotEmpty()
    {
        List<CellObj> list = new List<CellObj>();

        for (int y = 0; y < 8; y++)
        {
            for (int x = 0; x < 8; x++)
            {
                if (GribManager.cell.GribCellObj[x, y] != null && GribManager.cell.GribCellObj[x, y].cell.CellType >= 1 && JewelSpawner.spawn.JewelGribScript[x, y] != null)
                {
                    list.Add(GribManager.cell.GribCellObj[x, y]);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// Random jewel position in the star's column with a lower y. When there is none, it returns
    /// the star's own cell, which callers reject by comparing with JewelStar.
    /// </summary>
    Vector2 posUnderStar()
    {
        List<Vector2> list = new List<Vector2>();
        int x = (int)JewelStar.jewel.JewelPosition.x;
        int y = (int)JewelStar.jewel.JewelPosition.y;
        for (int i = 0; i < y; i++)
        {
            if (JewelSpawner.spawn.JewelGribScript[x, i] != null)
                list.Add(JewelSpawner.spawn.JewelGribScript[x, i].jewel.JewelPosition);
        }
        if (list.Count > 0)
            return list[Random.Range(0, list.Count)];
        else
            return new Vector2(x, y);
    }
    /// <summary>
    /// One random non-power jewel on a valid cell is destroyed with a thunder visual; any exception
    /// during the pick is swallowed and nothing happens.
    /// </summary>
    void destroynotempty()
    {
        try
        {
            List<CellObj> list = getListNotEmpty();

            if (list.Count > 0)
            {
                Vector2 pos = list[Random.Range(0, list.Count)].cell.CellPosition;

                if (JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y] != null && JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y].isJewelPower == false)
                {
                    Dropjewel();
                    JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y].Destroy3();
                    EffectSpawner.effect.Thunder(GribManager.cell.GribCell[(int)pos.x, (int)pos.y].transform.position);
                }
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Draws cnt cells with replacement. A draw that lands on a power jewel or a type at or above
    /// RAINBOW does nothing, and a cell drawn twice is passed again, so 16 draws can destroy fewer
    /// than 16 jewels.
    /// </summary>
    void DestroyRandomBust(int cnt)
    {
        try
        {
            List<CellObj> list = getListNotEmpty();


            if (list.Count > 0)
            {
                for (int i = 0; i < cnt; i++)
                {
                    Vector2 pos = list[Random.Range(0, list.Count)].cell.CellPosition;

                    if (JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y] != null && JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y].isJewelPower == false && JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y].jewel.JewelType < (int)JewelObj.JewelType.RAINBOW)
                        JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y].Destroy3();
                }
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Same draws as DestroyRandomBust, pausing 0.5 s after each jewel it destroys.
    /// </summary>
    IEnumerator MegacyonSkillRandomBust(int cnt)
    {
        List<CellObj> list = getListNotEmpty();


        if (list.Count > 0)
        {
            for (int i = 0; i < cnt; i++)
            {
                Vector2 pos = list[Random.Range(0, list.Count)].cell.CellPosition;

                if (JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y] != null)
                {
                    JewelObj tmp = JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y];
                    if (tmp.isJewelPower == false && tmp.jewel.JewelType < (int)JewelObj.JewelType.RAINBOW)
                    {
                        tmp.Destroy3();
                        yield return new WaitForSeconds(0.5f);
                    }
                    tmp = null;
                }


            }
        }
    }

    /// <summary>
    /// Adds t units to GameTime, one per frame, stopping at 180. For example, 5 units at 178 end at
    /// 180 after two frames.
    /// </summary>
    IEnumerator TimeInc(int t)
    {
        int dem = 0;
        int time = t;
        while (time > 0)
        {
            dem++;

            Timer.timer.GameTime++;
            if (Timer.timer.GameTime >= 180)
            {
                Timer.timer.GameTime = 180;
                break;
            }
            time--;
            yield return null;
            if (dem >= 180)
            {
                break;
            }
        }
    }
    /// <summary>
    /// game clear less moving add spark
    /// </summary>
    public void AddBonusPower()   // 클리어 보너스
    {
        // Converts one random ordinary jewel on an effect-free cell into a GAMESET block with
        // power 1 to 3 (int Range excludes 4) and queues it in finishBlocks. It gives up silently
        // after 63 failed draws.
        int trys = 0;
        while (true)
        {
            trys++;

            if (trys >= 64)
                return;

            int randomx = Random.Range(0, 8);
            int randomy = Random.Range(0, 8);

            // REMOVE ERROR CODE 
            JewelObj jobj = JewelSpawner.spawn.JewelGribScript[randomx, randomy];

            if (jobj != null && jobj.jewel.JewelType != (int)JewelObj.JewelType.STAR && jobj.jewel.JewelPower == 0 && GribManager.cell.GribCellObj[randomx, randomy].cell.CellEffect == 0)
            {
                int power = Random.Range(1, 4);

                jobj.jewel.JewelType = (int)JewelObj.JewelType.GAMESET;
                jobj.jewel.JewelPower = power;
                jobj.isJewelPower = true;
                jobj.Checked = true;

                EffectSpawner.effect.ThunderRow(JewelSpawner.spawn.JewelGrib[randomx, randomy], power);
                finishBlocks.Add(jobj);
                SoundController.Sound.BonusBlockSound();

                GameObject bon = Instantiate(bonusblockeffect, new Vector3(jobj.transform.position.x, jobj.transform.position.y, -10.0f), Quaternion.identity);
                Destroy(bon, 0.5f);
                break;
            }
            else
            {
                continue;
            }
        }
    }

    /// <summary>
    /// Rainbow Bonus Block spark clear
    /// </summary>
    public void GenBonusBlock()
    {
        // Turns the released jewel into a bonus block with a power drawn from
        // inGameBonusBlockArray, but only in move missions and only when a jewel was released.
        if (!isMovingMission)
        {
            return;
        }

        if (bonusBlock)
        {

            bonusBlock.Selected = false;
            JewelObj jobj = bonusBlock;

            jobj.RemoveCellEffect();

            int randoms = Random.Range(0, 6);

            jobj.isJewelPower = true;
            jobj.jewel.JewelPower = inGameBonusBlockArray[randoms];
            jobj.jewel.JewelType = (int)JewelObj.JewelType.GAMESET;
            jobj.Checked = true;
            EffectSpawner.effect.ThunderRow(jobj.gameObject, inGameBonusBlockArray[randoms]);

            GameObject bon = Instantiate(ingamebonusblockeffect, new Vector3(jobj.transform.position.x, jobj.transform.position.y, -10.0f), Quaternion.identity);
            Destroy(bon, 0.5f);

            finishBlocks.Add(jobj);
        }
    }

    /// <summary>
    /// Spark Helper Block spark clear
    /// </summary>
    public void GenSpHelperBlock()
    {
        // Same search as AddBonusPower. The chosen jewel becomes an SPHELPERBLOCK with power 5,
        // and its renderer goes transparent so the effect object draws it. It is not added to
        // finishBlocks.
        int trys = 0;


        while (true)
        {
            trys++;

            if (trys >= 64)
                return;

            int randomx = Random.Range(0, 8);
            int randomy = Random.Range(0, 8);

            // REMOVE ERROR CODE 
            JewelObj jobj = JewelSpawner.spawn.JewelGribScript[randomx, randomy];
            if (jobj != null && jobj.jewel.JewelType != (int)JewelObj.JewelType.STAR && jobj.jewel.JewelPower == 0 && GribManager.cell.GribCellObj[randomx, randomy].cell.CellEffect == 0)
            {

                jobj.jewel.JewelType = (int)JewelObj.JewelType.SPHELPERBLOCK;
                jobj.jewel.JewelPower = 5;
                jobj.isJewelPower = true;
                jobj.Checked = true;
                jobj.render.color = new Vector4(1, 1, 1, 0);

                EffectSpawner.effect.MakeSpHelperBlock(JewelSpawner.spawn.JewelGrib[randomx, randomy], 5);
                SoundController.Sound.BonusBlockSound();

                GameObject bon = Instantiate(bonusblockeffect, new Vector3(jobj.transform.position.x, jobj.transform.position.y, -10.0f), Quaternion.identity);
                Destroy(bon, 0.5f);

                break;
            }
            else
            {
                continue;
            }
        }
    }

    public void Invoke_GenSpHelperBlock()
    {
        // Delays the helper block by 0.3 s.
        Invoke("GenSpHelperBlock", 0.3f);
    }
    public void StartCoroutine_FinishBlock()
    {
        // Stores the stage stats. leftMove and leftTime both receive the remaining GameTime, which
        // the finish bonus then counts down. Starting FinishBlocks by name lets a string-based
        // StopCoroutine stop it.
        UnityEngine.PlayerPrefs.SetInt("moveCnt", moveCnt);
        UnityEngine.PlayerPrefs.SetInt("touchCnt", touchCnt);
        UnityEngine.PlayerPrefs.SetInt("leftMove", (int)Timer.timer.GameTime);
        UnityEngine.PlayerPrefs.SetInt("leftTime", (int)Timer.timer.GameTime);

        GameState = (int)GAMESTATE.OVER;
        Supporter.sp.StopSuggestionAnim();
        ChainOff();
        cnt = (int)Timer.timer.GameTime;
        StartCoroutine("FinishBlocks");
        Timer.timer.timeState = false;
    }

    /// <summary>
    /// Move missions only (above 0 and not the block mission). Each remaining unit becomes one
    /// bonus block and one score bonus, with the pause shrinking from 0.5 s. For example, 3 moves
    /// left in a stage add 3 bonus blocks and 15000 points. At 0 the collected blocks are
    /// detonated.
    /// </summary>
    IEnumerator FinishBlocks()
    {
        if (finishCehck)
        {
            yield return new WaitForSeconds(1f);
            finishCehck = false;
        }

        if (missionType > 0 && missionType != (int)MissionType.BLOCK_MISSION)
        {
            if (cnt == 0)
            {
                isGameSet = true;
                yield return new WaitForSeconds(0.6f);
                StartCoroutine("DestroyBlocks");
            }
            if (cnt > 0)
            {
                cnt--;
                Timer.timer.MovingTextShowUp(cnt);
                AddBonusPower();
                yield return new WaitForSeconds(timing);

                if (timing > 0.2f)
                    timing -= 0.02f;

                // The next step is started before this step adds its score, both in the same
                // frame.
                StartCoroutine("FinishBlocks");

                if (inGameMode == (int)GameMode.STAGE)
                {
                    CGamePlayerMgr.GetInst().mGameScore += 5000;
                }
                else
                {
                    // Outside stage mode the per-unit bonus comes from the event stage answer, and
                    // each new total is appended to the score trail.
                    CGamePlayerMgr.GetInst().mGameScore += CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.moveBonus;
                    sArray.Add(CGamePlayerMgr.GetInst().mGameScore + "/");
                }
                EffectSpawner.effect.SetScore(CGamePlayerMgr.GetInst().mGameScore);
            }

        }
    }

    /// <summary>
    /// Pauses spawning for one second.
    /// </summary>
    IEnumerator DropJewelFalse()
    {
        SpawnController.spawnCon.isDropJewel = false;
        yield return new WaitForSeconds(1f);
        SpawnController.spawnCon.isDropJewel = true;
    }

    /// <summary>
    /// Detonates the bonus blocks in order, 0.6 s apart, then declares the win. For example, 5
    /// blocks take 0.5 + 3.0 + 0.2 = 3.7 s. More than 9 blocks also pause spawning for the first
    /// second.
    /// </summary>
    IEnumerator DestroyBlocks()
    {
        a = finishBlocks.Count;
        Supporter.sp.StopSuggestionAnim();
        Supporter.sp.enabled = false;
        yield return new WaitForSeconds(0.5f);

        if (a > 9)
        {
            StartCoroutine("DropJewelFalse");
        }

        for (int cnt = 0; cnt < a; cnt++)
        {
            if (finishBlocks[cnt] != null)
            {
                finishBlocks[cnt].Destroy();
                SoundController.Sound.Fire();
                yield return new WaitForSeconds(0.6f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        Timer.timer.Win();

    }

    public void TimerTextShowUp(float time)
    {
        timeText.text = time.ToString();
    }

    /// <summary>
    /// After 5 s, counts the displayed time down to 0, then pays the time bonus in steps of 500
    /// from GameTime × 250, 1000 points per step in stage mode. For example, 10 seconds gives 2500
    /// and 5 steps (5000 points); 3 seconds gives 750 and 2 steps.
    /// </summary>
    IEnumerator TimeBonus()
    {
        yield return new WaitForSeconds(5f);

        int score = (int)Mathf.Abs(Timer.timer.GameTime) * 250;

        int t = (int)Timer.timer.GameTime;

        TimeBonusEffect.SetActive(true);
        EffectSpawner.effect.Score.GetComponent<Animator>().enabled = true;

        while (t > 0)
        {
            t--;

            TimerTextShowUp(t);
            yield return new WaitForSeconds(0.01f);
        }

        yield return new WaitForSeconds(0.1f);
        while (score > 0)
        {
            score -= 500;
            if (inGameMode == (int)GameMode.STAGE)
            {
                CGamePlayerMgr.GetInst().mGameScore += 1000;
            }
            else
            {
                CGamePlayerMgr.GetInst().mGameScore += CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.timeBonus;
                sArray.Add(CGamePlayerMgr.GetInst().mGameScore + "/");
            }
            EffectSpawner.effect.SetScore(CGamePlayerMgr.GetInst().mGameScore);

            yield return new WaitForSeconds(0.02f);
        }
        EffectSpawner.effect.Score.GetComponent<Animator>().SetTrigger("TimeBonusTextAniOff");
        yield return null;
    }

    /// <summary>
    /// Places the egg on the highest-y row that has a jewel without power on a cell that is not a
    /// box, at a random column of that row. It expects at least one such cell on the board.
    /// </summary>
    public void ShowStar()
    {
        List<Vector2> list = new List<Vector2>();

        Vector2 pos;

        for (int y = 7; y >= 0; y--)
        {
            for (int x = 0; x < 8; x++)
            {

                if (GribManager.cell.GribCellObj[x, y] != null && !GribManager.cell.GribCellObj[x, y].cell.isBox && JewelSpawner.spawn.JewelGribScript[x, y] != null && JewelSpawner.spawn.JewelGribScript[x, y].isJewelPower == false)
                {
                    list.Add(new Vector2(x, y));
                }
            }

            if (list.Count > 0)
                break;
        }

        pos = list[Random.Range(0, list.Count)];
        JewelSpawner.spawn.SpawnStar(pos);
        SoundController.Sound.StarIn();
    }

    void Tuto_ShowStar()
    {
        JewelSpawner.spawn.SpawnStar(new Vector2(5, 7));
        SoundController.Sound.StarIn();
    }

    void EGGPArti()
    {
        eggparticle.SetActive(false);
    }
    /// <summary>
    /// Rescue check. emptyLine is the lower of rows 0 and 1 that has a cell in the star's column (0
    /// if neither does). A star at or below it is rescued. For example, a missing (x, 0) with (x,
    /// 1) present rescues a star at y 1.
    /// </summary>
    public void WinChecker()
    {
        int emptyLine = 0;
        // 구출해야될 라인
        for (int y = 0; y < 2; y++)
        {
            if (GribManager.cell.GribCellObj[(int)JewelStar.jewel.JewelPosition.x, y] != null)
            {
                emptyLine = y;
                break;
            }
        }

        if ((int)JewelStar.jewel.JewelPosition.y <= emptyLine)
        {
            isRescueEgg = true;
            hp_egg -= 1;
            // Rescue: one egg fewer, the star removed, particles for 3.5 s (hidden in mega stages
            // with missionType 5 or more), a refill, and in rank battles one point of progress.
            Destroy(JewelStar.gameObject);
            // Animation Set Delay
            if (!isMegaStage || missionType < 5) //메가 데미지에도 표시.
                eggparticle.SetActive(true);
            Invoke("EGGPArti", 3.5f);
            SoundController.Sound.EggFall();
            Dropjewel();

            if (inGameMode == (int)GameMode.RANKBATTLE)
            {
                if (CGamePlayerMgr.GetInst().BattleGameMode == (int)BattleGameMode.RANKBOT)
                {
                    SetAttackSync_Bot(1);
                }
                else
                {
                    SetAttackSync(1);
                }
            }
            rankBattleUserStatusPanel.SetMissionHp((int)enemyCharHp.maxValue, (int)enemyCharHp.value, (int)myCharHp.value);



            // A new egg appears 0.5 s later while eggs remain.
            if (hp_egg > 0)
            {
                EffectSpawner.effect.MonsterHPset();

                Invoke("ShowStar", 0.5f);
            }
            else
            {
                EffectSpawner.effect.MonsterHPset();
            }
        }
    }

    public void Time_Helper()
    {

    }
    /// <summary>
    /// Temporary gravity change, started as a coroutine.
    /// </summary>
    public void ChangeGravity()
    {
        StartCoroutine(StartChangeGravity_Coroutine());
    }

    /// <summary>
    /// Draws a direction from 1 to 4 that differs from saveGravity, redrawing in the same frame
    /// until it does. It plays the effect, applies the direction one second later and marks the
    /// change active for CheckGravityChange.
    /// </summary>
    IEnumerator StartChangeGravity_Coroutine()
    {
        while (true)
        {
            int changedGravity = Random.Range(1, 5);

            if (changedGravity != saveGravity)
            {
                EffectSpawner.effect.ChangeGravity(changedGravity);
                yield return new WaitForSeconds(1.0f);
                GribManager.cell.blockFlow = changedGravity;
                SpawnController.spawnCon.blockflow = changedGravity;
                SpawnController.spawnCon.isGravityBlock = false;
                JewelSpawner.spawn.blockflow = changedGravity;
                saveGravity = changedGravity;
                break;
            }

        }
        isGravityChanged = true;
    }

    /// <summary>
    /// Puts the spawner, the jewel spawner and the visual back to saveGravity and ends the change.
    /// </summary>
    private void ReturnGravity()
    {
        SpawnController.spawnCon.blockflow = saveGravity;
        JewelSpawner.spawn.blockflow = saveGravity;
        EffectSpawner.effect.ChangeGravity(saveGravity);
        SpawnController.spawnCon.isGravityBlock = false;
        isGravityChanged = false;
    }

    /// <summary>
    /// Gravity skill: direction 1 everywhere, then one use consumed from the current mode's
    /// dictionary. In stage mode, a pending character-slot use is consumed instead of a count, and
    /// only a count use is saved to PlayerPrefs "skill".
    /// </summary>
    public void InitGravityDown()
    {
        int gravity = 1;
        GribManager.cell.blockFlow = gravity;
        SpawnController.spawnCon.blockflow = gravity;
        JewelSpawner.spawn.blockflow = gravity;
        EffectSpawner.effect.ChangeGravity(gravity);

        if (inGameMode == (int)GameMode.STAGE)
        {
            if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
            {
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mUseCount++;
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mCount--;
                UnityEngine.PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
            }
            else
            {
                CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
            }
        }
        else if (inGameMode == (int)GameMode.EVENTSTAGE)
        {
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mUseCount++;
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mCount--;
        }
        else if (inGameMode == (int)GameMode.MEGASTAGE)
        {
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mUseCount++;
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mCount--;
        }
        else
        {
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mUseCount++;
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_GRAVITY].mCount--;
        }
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

        SA.Analytics.Google.Manager.Client.SendEventHit(lv + " Stage", "Skill", "Gravity", 1);
    }

    /// <summary>
    /// CRO SKILL
    /// </summary>
    public void CroSkillShot(JewelObj pointer)
    {
        // Cro shot: each marked jewel except CINNUMON runs its own CroSkillShot, then boss damage
        // for missions above 3 and an immediate monster bar refresh.
        JewelSpawner.spawn.isTouched = false;
        EffectSpawner.effect.bottomskillLock();

        IngameManager.mm.shake = 0.5f;
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_HANI].slotCnt > 3 || isEventStage)
        {
            SoundController.Sound.Dralelor_Cro_SkillSoundFx();
        }
        else
        {
            SoundController.Sound.CroskillShot();
        }
        for (int i = 0; i < jewels_transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetChild(3).gameObject.active && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                Dropjewel();

                jewels.transform.GetChild(i).GetComponent<JewelObj>().CroSkillShot();
            }
        }

        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }

        if (missionType > 0 && missionType != (int)MissionType.BLOCK_MISSION)
        {
            EffectSpawner.effect.MonsterHPset();
        }

        useItem = false;
    }
    /// <summary>
    /// Time skill, started as a coroutine.
    /// </summary>
    public void HaniSkillShot()
    {
        StartCoroutine(HaniSkillHealth());
    }
    /// <summary>
    /// The timer stops during the skill. Timed missions get 15 + haniSkillDralelorAmount_time and move
    /// missions 5 + haniSkillDralelorAmount_moving, added one at a time. GameTime never passes 180, so
    /// 170 + 15 ends at 180.
    /// </summary>
    IEnumerator HaniSkillHealth()
    {
        // The timer is stopped for the whole skill and restarted after the effect hides.
        Timer.timer.state = false;
        SkillController.skillController.HaniSkill();


        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_CHRISTINE].slotCnt > 3 || isEventStage)
        {
            yield return new WaitForSeconds(1.3f);
            SoundController.Sound.Dralelor_Hani_SkillSoundFx();
            if (!haniSkillEffect.activeInHierarchy)
                haniSkillEffect.SetActive(true);
        }
        else
        {
            SoundController.Sound.HaniSkillFx();
        }

        yield return new WaitForSeconds(0.8f);

        if (missionType == 0 || missionType == 3 || missionType == 4 || missionType == 5 || missionType == 6)
        {
            int dem = 0;
            int t = 15 + haniSkillDralelorAmount_time;

            while (t > 0)
            {
                dem++;

                Timer.timer.GameTime++;
                if (Timer.timer.GameTime >= 180)
                {
                    Timer.timer.GameTime = 180;
                    break;
                }
                t--;
                yield return new WaitForSeconds(0.02f);
                yield return null;
                if (dem >= 180)
                {
                    break;
                }
            }
        }
        else
        {
            int dem = 0;
            int t = 5 + haniSkillDralelorAmount_moving;
            while (t > 0)
            {
                dem++;

                Timer.timer.GameTime++;
                if (Timer.timer.GameTime >= 180)
                {
                    Timer.timer.GameTime = 180;
                    break;
                }
                t--;
                yield return new WaitForSeconds(0.05f);
                yield return null;
                if (dem >= 180)
                {
                    break;
                }
            }
        }
        if (haniSkillEffect != null)
            if (haniSkillEffect.activeInHierarchy)
            {
                yield return new WaitForSeconds(0.6f);
                haniSkillEffect.SetActive(false);
            }
        SkillController.skillController.HaniSkilloff();
        Timer.timer.state = true;
        Timer.timer.TimerTextReSetting();


        // Consumes the use by mEventType: 0 stage (a count, or a pending slot instead), 1 event, 4
        // mega stage, and anything else battle.
        if (CGamePlayerMgr.GetInst().mEventType == 0)
        {
            if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
            {
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mUseCount++;
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mCount--;
                UnityEngine.PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
            }
            else
            {
                CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 1)
        {
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mUseCount++;
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mCount--;

        }
        else if (CGamePlayerMgr.GetInst().mEventType == 4)
        {
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mUseCount++;
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mCount--;

        }
        else
        {
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mUseCount++;
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_COOKIE].mCount--;

        }
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

        SA.Analytics.Google.Manager.Client.SendEventHit(lv + " Stage", "Skill", "Hani", 1);
    }

    /// <summary>
    /// The handle is kept so the running coroutine can be identified; it is cleared when the skill
    /// ends.
    /// </summary>
    public void RoverSkillShot()
    {
        roverSkillCo = StartCoroutine(RoverSkill_Coroutine());
    }

    /// <summary>
    /// Destroys 16 random blocks, or 30 when roverDralelorCount is above 0, plus 4 when the character
    /// roll succeeded. The escape gauge gains 2 per draw, counted before knowing how many blocks
    /// were destroyed, so 20 draws give 40.
    /// </summary>
    IEnumerator RoverSkill_Coroutine()
    {
        // Stops the timer and input while the effect plays.
        Timer.timer.state = false;
        isMoving = false;

        //이펙트
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_ROVER].slotCnt > 3 || isEventStage)
        {
            SkillController.skillController.RoverSkill();
            yield return new WaitForSeconds(1.0f);
            SoundController.Sound.Dralelor_Clover_SkillSoundFx();
        }
        else
        {
            SkillController.skillController.RoverSkill();
            yield return new WaitForSeconds(1.0f);
            SoundController.Sound.CloverSkillFx();
        }
        JewelSpawner.spawn.isTouched = false;

        if (roverDralelorCount > 0)
            roverBlockCount = 30;
        else
            roverBlockCount = 16;

        roverBlockCount += roverBlockCountBonus;

        // Drop is disabled while blocks are removed; a later DropJewelInvoke re-enables it with
        // the 1.5 s delay.
        DROP_DELAY = 1.5f;
        drop.enabled = false;

        SoundController.Sound.CloverSkillAni();

        yield return new WaitForSeconds(0.2f);

        DestroyRandomBust(roverBlockCount);

        roverSkillEffect.SetActive(false);
        roverSkillEffect.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }

        yield return new WaitForEndOfFrame();

        if (missionType == 0)
        {
            EffectSpawner.effect.CageHpSet(roverBlockCount * 2);
        }
        if (CGamePlayerMgr.GetInst().mEventType == 0)
        {
            if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
            {
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mUseCount++;
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mCount--;
                UnityEngine.PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
            }
            else
            {
                CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 1)
        {
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mCount--;
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 4)
        {
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mCount--;
        }
        else
        {
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_VILLAN].mCount--;
        }
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

        EffectSpawner.effect.CageHpSet();

        isMoving = true;

        SA.Analytics.Google.Manager.Client.SendEventHit(lv + " Stage", "Skill", "Clover", 1);

        StopCoroutine(RoverSkill_Coroutine());
        roverSkillCo = null;

    }

    /// <summary>
    /// Love skill, started as a coroutine.
    /// </summary>
    public void NavySkillShot()
    {
        StartCoroutine(NavySkill_Coroutine());
    }
    /// <summary>
    /// Picks a random colour 0 to 5 for the spawner's love jewel and arms loveCount: 3 or 5 chains
    /// plus NavyPlusCount, e.g. 3 + 1 = 4. It then consumes one use by mEventType.
    /// </summary>
    IEnumerator NavySkill_Coroutine()
    {
        Timer.timer.state = false;
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_NAVY].slotCnt > 3 || isEventStage)
        {
            SkillController.skillController.NavySkill();
        }
        else
        {
            SkillController.skillController.NavySkill();
        }

        SoundController.Sound.NavySkillAni();
        yield return new WaitForSeconds(1.0f);

        JewelSpawner.spawn.loveJewel = Random.Range(0, 6);

        NavyEffect.SetActive(false);
        NavyEffect.SetActive(true);

        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_NAVY].slotCnt > 3 || isEventStage)
        {
            navycnt = 5;
        }
        else
        {
            // Only the normal branch tints the particles with the chosen colour; the enhanced
            // branch keeps its own material.
            NavyEffect.GetComponent<ParticleSystemRenderer>().material = navyMat[JewelSpawner.spawn.loveJewel];
        }

        loveCount = navycnt + NavyPlusCount;

        JewelSpawner.spawn.isLoveSkill = true;

        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_NAVY].slotCnt > 3 || isEventStage)
        {
            SoundController.Sound.Dralelor_Navy_SkillSoundFx();
        }
        else
        {
            SoundController.Sound.NavySkillFx();
        }

        skillCountCheckText_Navy.text = loveCount.ToString();
        skillCountCheckEffect_Navy.SetActive(true);

        if (CGamePlayerMgr.GetInst().mEventType == 0)
        {
            if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
            {
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mUseCount++;
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mCount--;
                PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
            }
            else
            {
                CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 1)
        {
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mUseCount++;
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mCount--;
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 4)
        {
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mUseCount++;
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mCount--;
        }
        else
        {
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mUseCount++;
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_LOVE].mCount--;
        }
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

        yield return new WaitForSeconds(1.0f);
        NavyEffect.SetActive(false);

        SA.Analytics.Google.Manager.Client.SendEventHit(lv + " Stage", "Skill", "Navy", 1);
    }

    public void TESTButtonNavy()
    {
        NavyEffect.GetComponent<ParticleSystemRenderer>().material = navyMat[JewelSpawner.spawn.loveJewel];
    }

    /// <summary>
    /// Uses one Navy chain per call and marks the spawner as touched. When the count reaches 0 it
    /// is pushed to -1 and hidden, so the next call turns isLoveSkill off. For example, 3 chains:
    /// calls 1-3 count down and call 4 disables it.
    /// </summary>
    void CheckLoveSkill()
    {
        if (loveCount > 0)
        {
            JewelSpawner.spawn.isTouched = true;
            loveCount -= 1;
            skillCountCheckText_Navy.text = loveCount.ToString();
            skillCountCheckText_Navy.gameObject.SetActive(false);
            skillCountCheckText_Navy.gameObject.SetActive(true);

            if (loveCount <= 0)
            {
                loveCount = loveCount - 1;
                skillCountCheckText_Navy.text = string.Empty;
                skillCountCheckEffect_Navy.SetActive(false);
            }
        }
        else
        {
            JewelSpawner.spawn.isLoveSkill = false;

        }
    }

    /// <summary>
    /// Marks a jewel as a gold skill target through child 3.
    /// </summary>
    public void GoldSkill(GameObject obj)
    {
        Transform t = obj.transform;
        t.GetChild(3).gameObject.SetActive(true);
    }

    public void GoldSkillColliderClose(GameObject obj)
    {
        Transform t = obj.transform;
        t.GetChild(3).gameObject.SetActive(false);
    }

    /// <summary>
    /// Gold shot: destroys every marked jewel except CINNUMON. Missions above 3 take boss damage,
    /// other non-block missions refresh the monster bar, and mission 0 gains 2 per jewel.
    /// </summary>
    public void GoldSkillShot()
    {
        int cnt = 0;
        JewelSpawner.spawn.isTouched = false;
        Transform jewels_transform = jewels.transform;

        IngameManager.mm.shake = 0.5f;
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_GOLD].slotCnt > 3 || isEventStage)
        {
            SoundController.Sound.Dralelor_Gold_SkillSoundFx();
        }
        else
        {
            SoundController.Sound.GoldSkillFx();
        }
        for (int i = 0; i < jewels.transform.GetChildCount(); i++)
        {
            //줄카드
            if (jewels_transform.GetChild(i).GetChild(3).gameObject.active && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {

                cnt++;
                Dropjewel();

                jewels_transform.GetChild(i).GetComponent<JewelObj>().Destroy2();
            }
        }
        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }
        useItem = false;
        if (missionType > 0 && missionType != (int)MissionType.BLOCK_MISSION)
            EffectSpawner.effect.MonsterHPset();

        if (missionType == 0)
        {
            EffectSpawner.effect.CageHpSet(cnt * 2);
        }
        ChainOff();
    }

    /// <summary>
    /// A second call while the Maru skill is active is ignored.
    /// </summary>
    public void MaruSkillShot()
    {
        if (!isMaruSkill)
        {
            StartCoroutine_MaruSkill();
        }

    }
    /// <summary>
    /// Coupon boost. It multiplies ChickenIValue by maruSkillValue (e.g. 15 × 5 = 75, i.e. 25
    /// percent per chain) for 5 + maruDralelorCount chains, then consumes one use by mEventType.
    /// </summary>
    IEnumerator MaruSkill_Coroutine()
    {
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Close();

        SkillController.skillController.MaruSkill();
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_MARU].slotCnt > 3 || isEventStage)
        {
            yield return new WaitForSeconds(1.0f);
            SoundController.Sound.Dralelor_Maru_SkillSoundFx();
        }
        else
        {
            SoundController.Sound.MaruSkillFx();
        }
        if (maruEffect != null)
        {
            maruEffect.SetActive(false);
            maruEffect.SetActive(true);
        }

        isMaruSkill = true;
        maruCount = 5 + maruDralelorCount;
        initValue = (int)EffectSpawner.effect.ChickenIValue;
        EffectSpawner.effect.ChickenIValue *= (maruSkillValue);
        skillCountCheckEffect_Maru.SetActive(true);
        skillCountCheckText_Maru.text = maruCount.ToString();

        if (CGamePlayerMgr.GetInst().mEventType == 0)
        {
            if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
            {
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mUseCount++;
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mCount--;
                PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());

            }
            else
            {
                CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 1)
        {
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mCount--;
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 4)
        {
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mCount--;
        }
        else
        {
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_CHICKEN].mCount--;
        }
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

        SA.Analytics.Google.Manager.Client.SendEventHit(lv + " Stage", "Skill", "Maru", 1);
    }

    void StartCoroutine_MaruSkill()
    {
        StartCoroutine(MaruSkill_Coroutine());
    }

    /// <summary>
    /// Counts down one Maru chain per call; at 0 the display hides and MaruSkilInit restores the
    /// coupon chance 0.5 s later.
    /// </summary>
    void CheckMaruSkill()
    {
        if (isMaruSkill)
            if (maruCount > 0)
            {
                maruCount -= 1;
                skillCountCheckText_Maru.text = maruCount.ToString();
                skillCountCheckText_Maru.gameObject.SetActive(false);
                skillCountCheckText_Maru.gameObject.SetActive(true);

                if (maruCount <= 0)
                {
                    Invoke("MaruSkilInit", 0.5f);

                    skillCountCheckEffect_Maru.SetActive(false);
                    skillCountCheckText_Maru.text = string.Empty;
                }
            }
    }
    void MaruSkilInit()
    {
        isMaruSkill = false;
        EffectSpawner.effect.ChickenIValue = initValue;
    }
    /// <summary>
    /// Marks a jewel as a brain skill target through child 3.
    /// </summary>
    public void BrainSkillDrawing(GameObject obj)
    {
        Transform t = obj.transform;
        t.GetChild(3).gameObject.SetActive(true);
    }
    /// <summary>
    /// Brain shot after the effect plays (1.4 s, plus 0.1 s in the enhanced branch). It destroys
    /// every marked jewel except CINNUMON, applies the boss damage and 2 gauge per jewel, refreshes
    /// bars after one second and consumes one use by mEventType.
    /// </summary>
    IEnumerator BrainSkill_Coroutine()
    {
        int cnt = 0;

        Timer.timer.state = false;
        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_MIMI].slotCnt > 3 || isEventStage)
        {
            brainSkillEffect.SetActive(true);
            yield return new WaitForSeconds(1.4f);
            EffectSpawner.effect.SetBrainSkillEffect_Dralelor();

            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            brainSkillEffect.SetActive(true);

            yield return new WaitForSeconds(1.4f);
        }

        if (CGamePlayerMgr.GetInst().mDICCharInfo[(int)ConstStringKey.enCharId.ID_MIMI].slotCnt > 3 || isEventStage)
        {
            SoundController.Sound.Dralelor_Brain_SkillSoundFx();
        }
        else
        {
            SoundController.Sound.BrainSkill();
        }
        JewelSpawner.spawn.isTouched = false;
        Transform jewels_transform = jewels.transform;

        IngameManager.mm.shake = 0.5f;
        for (int i = 0; i < jewels.transform.GetChildCount(); i++)
        {
            if (jewels_transform.GetChild(i).GetChild(3).gameObject.active && jewels_transform.GetChild(i).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                cnt++;
                Dropjewel();

                jewels_transform.GetChild(i).GetComponent<JewelObj>().Destroy2();
            }
        }
        if (missionType > 3)
        {
            SPBossDamageInvoke();
        }

        if (missionType == 0)
        {
            EffectSpawner.effect.CageHpSet(cnt * 2);
        }
        useItem = false;
        Invoke("sethp", 1f);
        ChainOff();
        brainSkillEffect.SetActive(false);

        if (CGamePlayerMgr.GetInst().mEventType == 0)
        {
            if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
            {
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mUseCount++;
                CGamePlayerMgr.GetInst().mDICSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mCount--;
                PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
            }
            else
            {
                CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
            }
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 1)
        {
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mCount--;
        }
        else if (CGamePlayerMgr.GetInst().mEventType == 4)
        {
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICMegaStageSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mCount--;
        }
        else
        {
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mUseCount++;
            CGamePlayerMgr.GetInst().mDICBattleEventSkill[(int)ConstStringKey.enSkillId.SKILL_ID_BRAIN].mCount--;
        }
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();


        SA.Analytics.Google.Manager.Client.SendEventHit(lv + " Stage", "Skill", "Brain", 1);
    }

    public void BrainSkillShot()
    {
        StartCoroutine(BrainSkill_Coroutine());
    }

    /// <summary>
    /// Destroys one random child of jewels unless it is CINNUMON.
    /// </summary>
    public void testEnemy()
    {
        JewelSpawner.spawn.isTouched = false;
        int enemyPos = 0;
        int max = jewels_transform.GetChildCount();
        enemyPos = Random.Range(0, max);

        JewelObj obj = jewels_transform.GetChild(enemyPos).GetComponent<JewelObj>();

        if (obj.jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            obj.Destroy2();
    }

    /// <summary>
    /// Repeating blackout attempt. It is skipped while the continue panel is up, and the repeat is
    /// cancelled once two blackouts have completed.
    /// </summary>
    public void BlockEnemy()
    {
        if (!isContinuePanel)
        {
            if (blockEnemyCount < 2)
            {

                StartCoroutine(DarkJO());
            }
            else
                CancelBlockEnemy();
        }
    }

    /// <summary>
    /// Half of all attempts, and only during play, warn, wait one second and black out every
    /// non-CINNUMON jewel in random order. BackBlockEnemy restores them 2.5 s later and counts the
    /// blackout.
    /// </summary>
    IEnumerator DarkJO()
    {
        int rnd = Random.Range(0, 10);

        if (rnd < 5 && GameState == (int)GAMESTATE.GAMING)
        {
            SoundController.Sound.DarkjoAlam();
            yield return new WaitForSeconds(1.0f);
            SoundController.Sound.DarkjoSet();

            devilblockEffect.SetActive(true);
            Transform jewels_transform = jewels.transform;

            int maxBlockCount = jewels_transform.GetChildCount();
            int[] rndBlock = new int[maxBlockCount];
            blackJewel = new JewelObj[maxBlockCount];

            for (int i = 0; i < maxBlockCount; i++)
            {
                // Builds a random order of all child indexes: a value that repeats an earlier one
                // steps i back so the slot is drawn again.
                rndBlock[i] = Random.Range(0, maxBlockCount);
                for (int j = 0; j < i; j++)
                {
                    if (rndBlock[j] == rndBlock[i])
                    {
                        i--;
                    }
                }
            }

            for (int i = 0; i < maxBlockCount; i++)
            {
                if (jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
                {
                    jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>().BlackBlock();
                    blackJewel[i] = jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>();
                }
                else
                    blackJewel[i] = null;
            }
            Invoke("BackBlockEnemy", 2.5f);
        }
    }
    /// <summary>
    /// Battle blackout without the chance roll or warning delay; the jewels come back after one
    /// second.
    /// </summary>
    IEnumerator Co_BattleDarkjo()
    {
        isBattleDarkjo = true;
        SoundController.Sound.DarkjoAlam();
        SoundController.Sound.DarkjoSet();

        devilblockEffect.SetActive(true);
        Transform jewels_transform = jewels.transform;

        int maxBlockCount = jewels_transform.GetChildCount();
        int[] rndBlock = new int[maxBlockCount];
        blackJewel = new JewelObj[maxBlockCount];

        for (int i = 0; i < maxBlockCount; i++)
        {
            rndBlock[i] = Random.Range(0, maxBlockCount);
            for (int j = 0; j < i; j++)
            {
                if (rndBlock[j] == rndBlock[i])
                {
                    i--;
                }
            }
        }

        for (int i = 0; i < maxBlockCount; i++)
        {
            if (jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>().jewel.JewelType != (int)JewelObj.JewelType.CINNUMON)
            {
                jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>().BlackBlock();
                blackJewel[i] = jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>();
            }
            else
                blackJewel[i] = null;
        }
        yield return new WaitForSeconds(1f);
        BackBlockEnemy();
    }
    /// <summary>
    /// Restores every blacked-out jewel, counts the blackout toward BlockEnemy's limit and allows
    /// the next battle blackout.
    /// </summary>
    void BackBlockEnemy()
    {
        for (int i = 0; i < blackJewel.Length; i++)
        {
            if (blackJewel[i] != null)
            {
                blackJewel[i].BackToBlock();
            }
        }
        blockEnemyCount += 1;

        isBattleDarkjo = false;
    }

    public void CancelBlockEnemy()
    {
        CancelInvoke("BlockEnemy");
    }

    public void LastPangOpen()
    {
        isLastPang = true;
        LastPangText.SetActive(true);
    }

    public void LastPangClose()
    {
        if (isMovingMission)
            LastPangEffect.SetActive(false);
    }
    /// <summary>
    /// Saves the index of the active eye toggle; if several were on, the highest index would win.
    /// </summary>
    public void Eyeguard()
    {
        if (eyeToggle[0].isOn)
        {
            PlayerPrefs.SetInt("eyeguard", 0);
        }
        if (eyeToggle[1].isOn)
        {
            PlayerPrefs.SetInt("eyeguard", 1);
        }
        if (eyeToggle[2].isOn)
        {
            PlayerPrefs.SetInt("eyeguard", 2);
        }
        if (eyeToggle[3].isOn)
        {
            PlayerPrefs.SetInt("eyeguard", 3);
        }
    }

    /// <summary>
    /// A stored 1 means off; a missing key reads as 0 and turns music or sound on.
    /// </summary>
    public void ReturnSound()
    {
        if (PlayerPrefs.GetInt("MUSIC") != 1)
        {
            MusicController.Music.MusicON();
        }
        else
        {
            MusicController.Music.MusicOFF();
        }

        if (PlayerPrefs.GetInt("SOUND") != 1)
        {
            SoundController.Sound.SoundON();
        }
        else
        {
            SoundController.Sound.SoundOFF();
        }
    }
    /// <summary>
    /// Counts accepted swaps.
    /// </summary>
    void MovingCheck()
    {
        moveCnt++;
    }
    /// <summary>
    /// Counts resolved chains.
    /// </summary>
    void TouchCheck()
    {
        touchCnt++;
    }

    /// <summary>
    /// Places a web obstacle at random: scale 0.6 at 1-6, 1.0 at 2-5, or 1.4 at 3 (Range(3, 4) only
    /// returns 3), at the same x and y range.
    /// </summary>
    public void TEST_TouchOpstacle()
    {
        int x = 0;
        int y = 0;

        GameObject pool = Instantiate(obstacleWeb);
        pool.transform.SetParent(obstaclePool.transform, false);

        switch (Random.Range(0, 3))
        {
            case 0:
                pool.transform.GetChild(0).localScale = new Vector3(0.6f, 0.6f, 1f);
                x = Random.Range(1, 7);
                y = Random.Range(1, 7);
                break;
            case 1:
                pool.transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
                x = Random.Range(2, 6);
                y = Random.Range(2, 6);
                break;
            case 2:
                pool.transform.GetChild(0).transform.localScale = new Vector3(1.4f, 1.4f, 1f);
                x = Random.Range(3, 4);
                y = Random.Range(3, 4);
                break;
        }
        pool.transform.localPosition = new Vector3(x, y, -1);
        pool.SetActive(true);
    }

    /// <summary>
    /// Rainbow block spawn - size 
    /// size is 16 , 55 number 
    /// </summary>
    public void TEST_MakeRJewel(int size)
    {
        // Same as MakeRainbowJewel.
        StartCoroutine(MakeRJewel_co(size));
    }

    public void MakeRainbowJewel(int size)
    {
        StartCoroutine(MakeRJewel_co(size));
    }

    public void Tuto_MakeRJewel()
    {
        StartCoroutine(MakeRJewelTuto_co());
    }

    /// <summary>
    /// Tutorial rainbow at fixed cell (5, 4) after 0.5 s. The cell is checked up to 64 times in the
    /// same frame, and nothing is made if it never qualifies.
    /// </summary>
    IEnumerator MakeRJewelTuto_co()
    {
        bool check = true;
        int dem = 0;

        yield return new WaitForSeconds(0.5f);

        /// 기존 55 - 레인보우팝 생성 테스트
        while (check)
        {
            dem++;
            if (dem >= 64)
            {
                check = false;
            }

            JewelObj obj = JewelSpawner.spawn.JewelGribScript[5, 4];
            if (obj != null && obj.jewel.JewelType < (int)JewelObj.JewelType.RAINBOW && obj.jewel.JewelPower == 0 && GribManager.cell.GribCellObj[5, 4].cell.CellEffect == 0)
            {
                obj.jewel.saveType = obj.jewel.JewelType;
                obj.jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;
                obj.jewel.isRainbow = true;

                obj.render.color = new Vector4(1, 1, 1, 0);

                EffectSpawner.effect.MakeRainBowBlock(JewelSpawner.spawn.JewelGrib[5, 4]);

                rJewelBlocks.Add(obj);

                GameObject rainbow = Instantiate(rainbowBlockGenEffect, new Vector3(obj.transform.position.x, obj.transform.position.y, -10.0f), Quaternion.identity);
                Destroy(rainbow, 1.0f);
                check = false;

                SoundController.Sound.RainbowBlockMake();
            }
        }
    }

    /// <summary>
    /// Below 55, one random ordinary jewel becomes a rainbow drawn by an effect object. At 55 or
    /// more, two become rainbows with rJewelSprite, 0.5 s apart. dem is not reset between searches,
    /// so both share one budget of 64 draws.
    /// </summary>
    IEnumerator MakeRJewel_co(int size)
    {

        bool check = true;
        int dem = 0;

        if (size < 55)
        {
            /// 기존 55
            while (check)
            {
                dem++;
                if (dem >= 64)
                {
                    check = false;
                }
                int x = Random.Range(0, 8);
                int y = Random.Range(0, 8);

                JewelObj obj = JewelSpawner.spawn.JewelGribScript[x, y];
                if (obj != null && obj.jewel.JewelType < (int)JewelObj.JewelType.RAINBOW && obj.jewel.JewelPower == 0 && GribManager.cell.GribCellObj[x, y].cell.CellEffect == 0)
                {
                    obj.jewel.saveType = obj.jewel.JewelType;

                    obj.jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;

                    obj.jewel.isRainbow = true;

                    obj.render.color = new Vector4(1, 1, 1, 0);

                    EffectSpawner.effect.MakeRainBowBlock(JewelSpawner.spawn.JewelGrib[x, y]);

                    rJewelBlocks.Add(obj);

                    GameObject rainbow = Instantiate(rainbowBlockGenEffect, new Vector3(obj.transform.position.x, obj.transform.position.y, -10.0f), Quaternion.identity);
                    Destroy(rainbow, 1.0f);
                    check = false;

                    SoundController.Sound.RainbowBlockMake();
                }
            }
        }
        else
        {
            while (check)
            {
                dem++;
                if (dem >= 64)
                {
                    check = false;
                }
                int x = Random.Range(0, 8);
                int y = Random.Range(0, 8);

                JewelObj obj = JewelSpawner.spawn.JewelGribScript[x, y];
                if (obj != null && obj.jewel.JewelType < (int)JewelObj.JewelType.RAINBOW && obj.jewel.JewelPower == 0 && GribManager.cell.GribCellObj[x, y].cell.CellEffect == 0)
                {
                    obj.jewel.saveType = obj.jewel.JewelType;

                    obj.jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;

                    obj.jewel.isRainbow = true;

                    obj.render.sprite = rJewelSprite;

                    rJewelBlocks.Add(obj);

                    GameObject rainbow = Instantiate(rainbowBlockGenEffect, new Vector3(obj.transform.position.x, obj.transform.position.y, -10.0f), Quaternion.identity);
                    Destroy(rainbow, 1.0f);
                    check = false;

                    SoundController.Sound.RainbowBlockMake();
                }
            }

            yield return new WaitForSeconds(0.5f);

            check = true;
            while (check)
            {
                dem++;
                if (dem >= 64)
                {
                    check = false;
                }
                int x = Random.Range(0, 8);
                int y = Random.Range(0, 8);

                JewelObj obj = JewelSpawner.spawn.JewelGribScript[x, y];
                if (obj != null && obj.jewel.JewelType != (int)JewelObj.JewelType.STAR && obj.jewel.JewelType != (int)JewelObj.JewelType.RAINBOW && obj.jewel.JewelPower == 0 && GribManager.cell.GribCellObj[x, y].cell.CellEffect == 0)
                {
                    obj.jewel.saveType = obj.jewel.JewelType;

                    obj.jewel.JewelType = (int)JewelObj.JewelType.RAINBOW;

                    obj.jewel.isRainbow = true;

                    obj.render.sprite = rJewelSprite;

                    rJewelBlocks.Add(obj);

                    GameObject rainbow = Instantiate(rainbowBlockGenEffect, new Vector3(obj.transform.position.x, obj.transform.position.y, -10.0f), Quaternion.identity);
                    Destroy(rainbow, 1.0f);
                    check = false;

                    SoundController.Sound.RainbowBlockMake();
                }
            }

        }


    }
    public void GetObstacle()
    {
        // Reads table row lv - 1, so level 1 uses row 0; lv must be between 1 and the table size.
        int tmLevel = lv - 1;

        LoginResult.TableList.ListitemStage mStageinfo = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_stage[tmLevel];

        int type = mStageinfo.obstacleType;
        int para1 = mStageinfo.obstaclePara1;
        int para2 = mStageinfo.obstaclePara2;
        int para3 = mStageinfo.obstaclePara3;
        int para4 = mStageinfo.obstaclePara4; //발판

        int type2 = mStageinfo.obstacle2Type;
        int para5 = mStageinfo.obstacle2Para1;
        int para6 = mStageinfo.obstacle2Para1;
        int para7 = mStageinfo.obstacle2Para1;
        int para8 = mStageinfo.obstacle2Para1;

        int Rainbow_block = mStageinfo.rainbow_block;


        if (type2 == 0)
        {

        }
        else
        {

        }

        switch (type)
        {
            case 0:

                break;

            default:
                break;
        }
    }

    public void Testegg()
    {
        hp_egg = 0;
    }
    public void TESTSync()
    {
        Debug.Log("데미지 보내기");

        Debug.Log(myCharHp.value);
        Debug.Log(enemyCharHp.value);
    }

    public GameObject NetBattleAttackEffect;

    /// <summary>
    /// Restarts the attack effect by toggling it off and on.
    /// </summary>
    public void SetAttackEffect()
    {
        NetBattleAttackEffect.SetActive(false);
        NetBattleAttackEffect.SetActive(true);
    }



    /// <summary>
    /// 0.8 s after a rainbow chain, recolours Rcnt distinct random jewels to type, skipping any at
    /// or above RAINBOW. Distinct indexes need at least Rcnt children under jewels.
    /// </summary>
    IEnumerator RainbowColorChange(int type, int Rcnt)
    {
        yield return new WaitForSeconds(0.8f);
        Transform jewels_transform = jewels.transform;

        int maxBlockCount = jewels_transform.GetChildCount();
        int[] rndBlock = new int[Rcnt];

        for (int i = 0; i < rndBlock.Length; i++)
        {
            rndBlock[i] = Random.Range(0, maxBlockCount);
            for (int j = 0; j < i; j++)
            {
                if (rndBlock[j] == rndBlock[i])
                {
                    i--;
                }
            }
        }
        SoundController.Sound.RainbowBlockMake();
        for (int i = 0; i < rndBlock.Length; i++)
        {
            if (jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>().jewel.JewelType < (int)JewelObj.JewelType.RAINBOW)
            {
                jewels_transform.GetChild(rndBlock[i]).GetComponent<JewelObj>().BlockColorChange(type);
            }
        }
    }


    /// <summary>
    /// MEGASTAGE NEXT MISSION
    /// </summary>
    public void NextStepMegaStage(int step)
    {

        // Loads mega-stage area step: mission type (also given to the timer), time, hp, and a
        // count used for both eggs and blocks. The panel shows step + 1 and the monster set uses
        // step - 1; for example, step 1 shows area 2 with monster set 0. It then reshuffles the
        // board and resets the timer.
        missionType = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[step].type;
        Timer.timer.gametype = missionType;
        mission_time_moving = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[step].time;
        hp_time = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[step].hp;
        hp_egg = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[step].cnt;
        MissionBlockType = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[step].blockType;


        hp_block = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[step].cnt;

        EffectSpawner.effect.MonsterHp_Text.text = hp_egg + "";
        EffectSpawner.effect.MonsterHPset();
        EffectSpawner.effect.ResetMegaStageHp(missionType);
        EffectSpawner.effect.SetMegaStageMonsterSet(step - 1);

        megaStageMissionPanel.MissionSetting(step + 1, missionType);

        SpawnController.spawnCon.MegaStagNextStepShuffle();
        Timer.timer.TimerReset();
    }
    int cInt = 0;
    /// <summary>
    /// The fifth call zeroes the obstacle, egg and block counters and restarts the count.
    /// </summary>
    public void A_TEST_Clear()
    {
        cInt++;
        if (cInt >= 5)
        {
            cInt = 0;
            CellNotEmpty = 0;
            hp_egg = 0;
            hp_block = 0;
        }
    }

    #region MEGACYON

    /// <summary>
    /// Fixed at 30 by each use of the mega skill.
    /// </summary>
    private int megacyonBlockCount = 16;

    private int megacyonBlockCountBonus;

    public int megacyonCount;

    public GameObject megacyonSkillEffect;

    Coroutine megacyonSkillCo;

    public void MegacyonSkillShot()
    {
        megacyonSkillCo = StartCoroutine(MegacyonSkillShot_Coroutine());
    }

    /// <summary>
    /// Mega character skill. After a 2.1 s intro, it draws 30 cells from the filled cells. Each
    /// draw that hits an ordinary non-power jewel destroys it, deals boss damage and waits 0.025 s.
    /// Finally it consumes the slot, reopens the skill bar and re-enables input.
    /// </summary>
    IEnumerator MegacyonSkillShot_Coroutine()
    {
        Timer.timer.state = false;
        isMoving = false;

        
        //이펙트
        JewelSpawner.spawn.isTouched = false;


        SkillController.skillController.MegacyonSkill();

        SoundController.Sound.MegaDralelorSkillAni();

        yield return new WaitForSeconds(2.1f);
        megacyonBlockCount = 30;

        DROP_DELAY = 1.5f;
        drop.enabled = false;

        List<CellObj> list = getListNotEmpty();
        SoundController.Sound.MegaDralelorSkillDestroy();
        if (list.Count > 0)
        {
            for (int i = 0; i < 30; i++)
            {
                Vector2 pos = list[Random.Range(0, list.Count)].cell.CellPosition;

                if (JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y] != null)
                {
                    JewelObj tmp = JewelSpawner.spawn.JewelGribScript[(int)pos.x, (int)pos.y];
                    if (tmp.isJewelPower == false && tmp.jewel.JewelType < (int)JewelObj.JewelType.RAINBOW)
                    {
                        tmp.Destroy2();

                        SPBossDamageInvoke_Skill();
                        yield return new WaitForSeconds(0.025f);
                    }
                    tmp = null;
                }


            }
        }


        yield return new WaitForSeconds(0.3f);
        SoundController.Sound.MegaDralelorSkillDestroy_End();
        yield return new WaitForEndOfFrame();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff_MegaDralelor();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

        EffectSpawner.effect.CageHpSet();

        isMoving = true;

        StopCoroutine(MegacyonSkillShot_Coroutine());
        megacyonSkillCo = null;
    }

    #endregion


    /// <summary>
    /// Toggle state for swapping the rank status panel and the user state panel.
    /// </summary>
    bool isT = false;
    public void TEST_BattleUISetting()
    {
        if (!isT)
        {
            isT = true;
            rankBattleUserStatusPanel.gameObject.SetActive(false);
            userStatePanel.SetActive(true);
        }
        else
        {
            isT = false;
            rankBattleUserStatusPanel.gameObject.SetActive(true);
            userStatePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Zeroes the obstacle and egg counters and sets the timer to 2.
    /// </summary>
    public void Cheat()
    {
        CellNotEmpty = 0;
        hp_egg = 0;
        Timer.timer.GameTime = 2;
    }
}
