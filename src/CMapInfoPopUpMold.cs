/*
 * Shows the pre-stage info popup for the player's current level and starts that stage. It reads
 * the stored login data to set the level digit images, the boss marker, the stars, the mission
 * type, the best score and the collectible drop text. Create must run first, because it hands this
 * mold to the CMapInfoPopUp and CSkillBuyMapMold children before their own Create. StarView,
 * SetScore and MissionView index per-level lists with currentLevel - 1, so they assume a level of
 * at least 1. Starting a game runs from OnClickBtn_GameStart to OnGameStartReq, then to the server
 * callback OnGameStartAns, and then to the MoveGame coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CMapInfoPopUpMold : MonoBehaviour
{

    [SerializeField]
    public CMapSelectScene mpMapSelectScene;

    [SerializeField]
    public CLevelText mpLevelText;

    [SerializeField]
    public CPopupMission mpPopUpMission;

    [SerializeField]
    public CMapInfoPopUp MapInfoPopUp;     //미션타입과 별숫자 판단

    public Sprite[] mpStarSprite;

    public GameObject Levelmold;
    /// <summary>
    /// Digit sprites, indexed by the digit value that NumberImageSetting computes.
    /// </summary>
    public Sprite[] levelNum;
    /// <summary>
    /// Up to three digit images, filled from the left; slots that are not needed are deactivated.
    /// </summary>
    public Image[] levelT;

    /// <summary>
    /// Fade overlay: MoveGame turns it on before the scene change, and a failed start reply turns
    /// it off.
    /// </summary>
    public GameObject mpPFFadeOut;
    private const string path = "Assets/Resources/Maps/";
    private int missionType;

    public bool isMapInfoPopUp;     // 스킬 레벨팝업 떋 구분짓기위함

    public CSkillBuyMapMold mpSkillBuyMapMold;

    public GameObject bossMark;

    public CStageRank mpStageRank;

    public Text mpScoreText;

    public Image mpCollectItemDropImage;

    public Text mpCollectItemDropText;

    public Text mpNoitem;

    public Sprite[] mpCollectRobot;

    public Sprite[] mpCollectChar;

    public CGetCollectItemsMap mpCGetCollectItemsMap;
    /// <summary>
    /// Each child is given this mold before its own Create runs, first MapInfoPopUp and then
    /// mpSkillBuyMapMold.
    /// </summary>
    public void Create()
    {
        MapInfoPopUp.SetMapInfoPopUpMold(this);
        MapInfoPopUp.Create();
        mpSkillBuyMapMold.SetMapInfoPopUpMold(this);
        mpSkillBuyMapMold.Create();
    }

    public void Open()
    {
        isMapInfoPopUp = true;
        gameObject.SetActive(true);
    }

    public void LevelTextView()
    {
        int tLv = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        NumberImageSetting(tLv);

        // Every tenth level, such as 10, 20 or 30, shows the boss marker; a level of 0 would also
        // pass this test.
        if(tLv % 10 == 0)
        {
            bossMark.SetActive(true);
        }
        else
        {
            bossMark.SetActive(false);
        }

    }

    /// <summary>
    /// Splits num into hundreds, tens and ones digits and shows one, two or three digit images. For
    /// example, 125 gives t0=1, then num=25 gives t1=2, then num=5 gives t2=5. t0 stays a single
    /// digit only while num is below 1000.
    /// </summary>
    private void NumberImageSetting(int num)
    {
        int t0 = 0;
        int t1 = 0;
        int t2 = 0;

        if (num >= 100)
        {
            t0 = num / 100;
            num = num - (t0 * 100);
        }

        if (num >= 10)
        {
            t1 = num / 10;
            num = num - (t1 * 10);
        }
        // For non-negative input this always holds after the two reductions above.
        if (num < 10)
        {
            t2 = num;
        }

        // The three conditions exclude one another, so exactly one branch runs for non-negative
        // input; 7 shows a single image.
        if (t0 == 0 && t1 == 0 )
        {
            Levelmold.transform.localPosition = new Vector2(0, 369.3f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(false);
            levelT[2].gameObject.SetActive(false);
            levelT[0].sprite = levelNum[t2];
        }
        // Levels 10–99: for example, 42 shows 4 in the first slot and 2 in the second.
        if (t0 == 0 && t1 > 0)
        {
            Levelmold.transform.localPosition = new Vector2(0, 369.3f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(false);
            levelT[0].sprite = levelNum[t1];
            levelT[1].sprite = levelNum[t2];
        }
        // A zero tens digit is still drawn here, so 105 shows 1, 0, 5.
        if (t0 > 0)
        {
            Levelmold.transform.localPosition = new Vector2(0, 369.3f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(true);
            levelT[0].sprite = levelNum[t0];
            levelT[1].sprite = levelNum[t1];
            levelT[2].sprite = levelNum[t2];
        }
    }

    public void StarView()
    {
        // mapDataList is zero-based while levels start at 1, so level 1 reads element 0.
        MapInfoPopUp.mpPopStar.SetStarCount(CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star);
    }

    public void MissionView()
    {
        // The mission type comes from the bundled map text for the level, not from the server
        // data.
        MapInfoPopUp.mpPopMission.SetMissionType(MissionTypeReader(CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel));
    }

    public void SetScore()
    {
        // A stored score of 0 is shown as "No Score" rather than "0".
        if(CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score != 0)
        {
            // The format adds group separators, so 1234567 becomes "1,234,567".
            mpScoreText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score.ToString("#,##0");
        }
        else
        {
            mpScoreText.text = "No Score";
        }
        
    }

    /// <summary>
    /// Shows the collectible that the level can drop, if the drop dictionary has an entry for it.
    /// The icon's slot is one-based, so slot 1 picks sprite index 0. Levels above 200 take the
    /// sprite from the robot set, and all other levels take it from the character set.
    /// </summary>
    public void SetDropItem(int level)
    {
        if(CGamePlayerMgr.GetInst().mDICCollectDropInfo.ContainsKey(level))
        {
            mpCollectItemDropImage.gameObject.SetActive(true);
            mpCollectItemDropImage.enabled = true;

            if (level > 200)
            {
                int crld = CGamePlayerMgr.GetInst().mDICCollectDropInfo[level].collectId1;
                int crsd = CGamePlayerMgr.GetInst().mDICCollects[crld].slot;
                mpCollectItemDropImage.sprite = mpCollectRobot[crsd - 1];
            }
            else
            {
                int chld = CGamePlayerMgr.GetInst().mDICCollectDropInfo[level].collectId1;
                int chsd = CGamePlayerMgr.GetInst().mDICCollects[chld].slot;
                mpCollectItemDropImage.sprite = mpCollectChar[chsd - 1];
            }

            // list_item_stage is also indexed with level - 1. Integer division drops the
            // remainder, so a stored 2550 becomes 25 percent.
            int prob = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_stage[level - 1].collectDropProb;
            int prob_value = prob / 100;
            string str = CGamePlayerMgr.GetInst().mDICCollectDropInfo[level].desc;
            StringBuilder sb = new StringBuilder();
            sb.Append(str);
            sb.Append(" 장비를 ");
            sb.Append(prob_value);
            sb.Append("% 확률로 획득 가능합니다.");
            mpCollectItemDropText.text = sb.ToString();

            mpNoitem.text = string.Empty;//안보이는걸루 지우기
        }
        else
        {
            // This branch only disables the Image component and leaves its GameObject's active
            // state as it was.
            mpCollectItemDropImage.enabled = false;
            mpCollectItemDropText.text = string.Empty;
            mpNoitem.text = "획득 가능한 장비나 아이템이 없습니다.";
        }
    }

    public void SetCollectDropItem(int level)
    {
        int t_stage = level;
        mpCGetCollectItemsMap.Create(t_stage);
    }

    public void Close()
    {
        SoundController.Sound.Click();
        isMapInfoPopUp = false;
        gameObject.SetActive(false);
    }

    public void SetMapSelectScene(CMapSelectScene tpMapSelectScene)
    {
        mpMapSelectScene = tpMapSelectScene;
    }

    /// <summary>
    /// The scene does not change here; it changes only after a successful reply reaches
    /// OnGameStartAns.
    /// </summary>
    public void OnClickBtn_GameStart()
    {
        SoundController.Sound.StartInMapInfo();
        OnGameStartReq();
    }

    /// <summary>
    /// Sets the session values in order: game mode 1, score 0, no event, and the current level that
    /// OnGameStartAns has just refreshed. Then it loads LoadingScene.
    /// </summary>
    IEnumerator MoveGame()
    {
        mpPFFadeOut.SetActive(true);
        yield return new WaitForSeconds(0.4f);


        Time.timeScale = 1f;
        CGamePlayerMgr.GetInst().mGameMode = 1;
        CGamePlayerMgr.GetInst().mGameScore = 0;
        CGamePlayerMgr.GetInst().mEventType = (int)EPFEventType.EVENT_NONE;
        CGamePlayerMgr.GetInst().mCurrentLevel = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;

        SceneManager.LoadScene("LoadingScene");

        yield return null;
    }


    /// <summary>
    /// Gets the level's map text by the one-based index mapName - 1 and parses field 64 as the
    /// mission type. The value is also cached in missionType. int.Parse throws if that field is not
    /// an integer.
    /// </summary>
    private int MissionTypeReader(int mapName)
    {
        string tString = string.Empty;
        tString = CBundleDataMgr.GetInst().mMapTextList[mapName - 1].ToString();

        // Splitting on both tab and newline flattens every row into one sequence, so index 64
        // counts fields across line breaks.
        string[] tStringArray = tString.Split(new char[] { '\t', '\n' });

        missionType = int.Parse(tStringArray[64]);


        return missionType;
    }

    #region //OnGameStartReq / OnGameClearReq

    /// <summary>
    /// Builds a GameStartReq from the stored player id, current level, zone and auth token,
    /// serialises it to JSON under the key "data", and posts it to the zone's API url.
    /// OnGameStartAns is the callback.
    /// </summary>
    private void OnGameStartReq()
    {
        string url = "";
        url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> query = null;
        query = new Dictionary<string, string>();

        // GameStart.Body 내부 json 생성
        GameStartReq ans = new GameStartReq();
        ans.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        ans.stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        ans.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        ans.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string jsonStr = string.Empty;
        jsonStr = JsonUtility.ToJson(ans);
        query.Add("data", jsonStr);

        // The "version" entry is added only when Application.version equals exactly this string;
        // otherwise only "data" is posted.
        if (Application.version == "9.02")
            query.Add("version", Application.version);

        CGameClient.GetInst().post(url, query, this, OnGameStartAns);
    }

    /// <summary>
    /// On status "ok", copies the new auth token, hp, current level, refill timer and every
    /// collect-skill-effect field into the stored login data, then starts MoveGame. Any other
    /// status shows an error popup built from the reason and result, and hides the fade overlay.
    /// </summary>
    public void OnGameStartAns(string tJsonString)
    {
        GameStartAns ans = JsonUtility.FromJson<GameStartAns>(tJsonString);
        if (ans.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = ans.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = ans.result.info.hp;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel = ans.result.info.currentLevel;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = ans.result.info.hpRefillTimeLeft;

            LoginResult.Info.CollectSkillEffectArray mSkillEffect = CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect;
            GameStartAns.Result.CollectSkillEffectArray mAnsEffect = ans.result.collectSkillEffect;

            mSkillEffect.blue_bonus = mAnsEffect.blue_bonus;
            mSkillEffect.skill_up = mAnsEffect.skill_up;
            mSkillEffect.get_coupon_max = mAnsEffect.get_coupon_max;
            mSkillEffect.bonus = mAnsEffect.bonus;
            mSkillEffect.brown_bonus = mAnsEffect.brown_bonus;
            mSkillEffect.get_coupon_prob = mAnsEffect.get_coupon_prob;
            mSkillEffect.move = mAnsEffect.move;
            mSkillEffect.pibber = mAnsEffect.pibber;
            mSkillEffect.purple_bonus = mAnsEffect.purple_bonus;
            mSkillEffect.rainbow = mAnsEffect.rainbow;
            mSkillEffect.red_bonus = mAnsEffect.red_bonus;
            mSkillEffect.sky_bonus = mAnsEffect.sky_bonus;
            mSkillEffect.yellow_bonus = mAnsEffect.yellow_bonus;
            mSkillEffect.gold_up = mAnsEffect.gold_up;

            // Assigning the copy back keeps the update whether CollectSkillEffectArray is a class
            // or a struct.
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mCollectSkillEffect = mSkillEffect;

            StartCoroutine(MoveGame());
        }
        else
        {
            CErrorMsgMold mpErrorMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            mpErrorMsg.SetErrorMsgStart2(ans.reason, ans.result);
            mpPFFadeOut.SetActive(false);
        }

    }
    #endregion

}
