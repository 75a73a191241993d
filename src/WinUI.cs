/*
 * Runs the stage-clear result screen. On start it shows the selected character's portrait and the
 * level digits, then posts an encrypted save of the cleared stage to the server. OnGameSaveAns
 * merges the answer into the shared CGamePlayerMgr login data and fills the experience bar and
 * coupon totals. It also captures the values that ShowEffect_Reward counts up before it hands off
 * to SetupFirstClear. That step shows a first-clear gift panel, a collected-item popup, or simply
 * enables the result buttons. The coroutine is started only from a successful answer, and every
 * step after it reads mGameSaveAns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WinUI : MonoBehaviour
{
    /// <summary>
    /// Direction in which Update moves m_DisplayNumber toward m_DestinationNumber; any value other
    /// than DECREASE counts upward.
    /// </summary>
    public enum COUNT_TYPE
    {
        INCREASE,
        DECREASE,
    }

    /// <summary>
    /// Assigned this component in Start and stays null until then.
    /// </summary>
    public static WinUI win;
    public GameObject[] Stargold;
    public GameObject ShowStar;
    /// <summary>
    /// Per-second step for the score counter; Update counts only while it is non-zero and sets it
    /// to zero on reaching the destination.
    /// </summary>
    public float m_CountSpeed = 50f;
    public Image equipCharacter;       //캐릭터 얼굴

    // 스코어 이펙트
    public Text Score;    //점수
    public Text TimeBonus;    //타임 보너스 값
    public Text Best;     //최고기록
    /// <summary>
    /// Set by getBestScore or by a save answer with isScore 1; ShowEffect_Reward reads it to decide
    /// whether to show newRecord.
    /// </summary>
    bool isBestScore;          //최고기록 갱신
    public Text Coin;     //코인
    public Text charBonusCoin;     //코인 보너스
    public Text clearBonusCoin;     //클리어 코인 보너스

    //레벨
    public GameObject Levelmold;
    /// <summary>
    /// Digit sprites indexed by the digit's value, so entries 0 through 9 are needed.
    /// </summary>
    public Sprite[] levelNum;
    /// <summary>
    /// Up to three digit slots, filled left to right by NumberImageSetting.
    /// </summary>
    public Image[] levelT;
    public GameObject newRecord;

    public Text Coupon;   //쿠폰
    public Text mainCoupon;   //총쿠폰
    int playerScore;

    //데이터계산
    int star;

    public Text currentLevel;     //현재 레벨

    public GameObject RewardPanel;    //리워드
    public Button[] winButtons;       //윈버튼
    public GameObject fadeoutPanel; //fadeout용 패널

    //흥미
    public Text charLevel;
    public Slider charExp;
    public Text charGetExp;
    public Text Aexp;
    public GameObject levelUpParticle;

    //fist clear Gift
    public GameObject firstGift;
    public Image[] gtRewardImage;
    public Text[] gtRewardText;
    public Sprite[] gtImage;

    //win
    GameSaveAns mGameSaveAns;
    public CCollectGetMold mpCollectGetMold;
    /// <summary>
    /// Set when the save answer carries a non-zero collectId; it selects the collected-item popup
    /// after the first-clear step.
    /// </summary>
    bool isGetCollecItem;

    bool isPlayVideo;

    /// <summary>
    /// Server score, coin and coupon copied from the save answer for ShowEffect_Reward to count up.
    /// </summary>
    int getSocore;
    int rcoin;
    int rcoupon;

    int charBonusCoinValue;
    int ClearBonusCoinValue;
    int collectBonusCoin;

    public Text m_TextLabel;
    public COUNT_TYPE countDirection;
    /// <summary>
    /// Current and target values of the score counter that Update writes into Score.
    /// </summary>
    public float m_DisplayNumber;
    public float m_DestinationNumber;
    public GameObject EndingVideo;



    // Use this for initialization
    void Start()
    {
        win = this.gameObject.GetComponent<WinUI>();

        #region 캐릭터 이미지
        int charNum = CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("Images/Char/");
        sb.Append(charNum);

        // The portrait path is Images/Char/, then the character id, then a suffix: id 7 with four
        // slots loads Images/Char/7mc, and with three slots Images/Char/7m.
        if (CGamePlayerMgr.GetInst().mDICCharInfo[charNum].slotCnt > 3) // slot 4개
        {
            sb.Append("mc");
            equipCharacter.sprite = Resources.Load<Sprite>(sb.ToString());
        }
        else
        {
            sb.Append("m");
            equipCharacter.sprite = Resources.Load<Sprite>(sb.ToString());
        }
        sb = null;
        #endregion


        NumberImageSetting(CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel);
        // Posts the save request; the rest of the screen is filled in from its answer in
        // OnGameSaveAns.
        SaveData();

        // Falls back to a Text on this object when no label is assigned, because StartCounter only
        // applies its values when a label is present.
        if (m_TextLabel == null)
        {
            m_TextLabel = gameObject.GetComponent<Text>();
        }
    }



    /// <summary>
    /// Splits a level of up to three digits into hundreds, tens and ones and shows one, two or
    /// three digit images, shifting the group left as digits are added. Example: 123 gives 1, 2, 3
    /// at x 10; 45 gives 4, 5 at x 20; 7 gives a single digit at x 46.5.
    /// </summary>
    void NumberImageSetting(int num)
    {
        int num1 = 0;
        int num2 = 0;
        int num3 = 0;

        if (num >= 100)
        {
            num1 = num / 100;
            num -= (num1 * 100);
        }
        if (num >= 10)
        {
            num2 = num / 10;
            num -= (num2 * 10);
        }

        if (num < 10)
        {
            num3 = num;
        }

        if (num1 == 0 && num2 == 0)
        {
            Levelmold.transform.localPosition = new Vector2(46.5f, -52.2f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(false);
            levelT[2].gameObject.SetActive(false);
            levelT[0].sprite = levelNum[num3];
        }
        if (num1 == 0 && num2 > 0)
        {

            Levelmold.transform.localPosition = new Vector2(20f, -52.2f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(false);
            levelT[0].sprite = levelNum[num2];
            levelT[1].sprite = levelNum[num3];

        }
        if (num1 > 0)
        {
            Levelmold.transform.localPosition = new Vector2(10f, -52.2f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(true);

            levelT[0].sprite = levelNum[num1];
            levelT[1].sprite = levelNum[num2];
            levelT[2].sprite = levelNum[num3];
        }

    }

    /// <summary>
    /// Reward timeline: after 1.4 s the score counts up and the stars play. 2 s later coin and
    /// coupon count up, then the best-record badge adds 0.5 s. After 1.5 s more, SetupFirstClear
    /// runs.
    /// </summary>
    IEnumerator ShowEffect_Reward()
    {
        yield return new WaitForSeconds(1.4f);
        // A speed of 0.6 times the target makes the count take about 1.7 s whatever the score:
        // 50000 counts at 30000 per second.
        StartCounter(0, getSocore, getSocore * 0.6f);
        ShowStar.GetComponent<starFxController>().ea = star;
        ShowStar.GetComponent<starFxController>().enabled = true;
        yield return new WaitForSeconds(2f);
        // Shows the character-plus-collect coin sum computed in OnGameSaveAns.
        clearBonusCoin.text = collectBonusCoin.ToString();
        Coin.GetComponent<IncreaseCountText>().StartCounter(0, rcoin, (rcoin * 0.6f));        
        Coupon.GetComponent<IncreaseCountText>().StartCounter(0, rcoupon, 60);

        if (isBestScore)
        {
            newRecord.SetActive(true);
            SoundController.Sound.NewRecord();
            yield return new WaitForSeconds(0.5f);
        }


        yield return new WaitForSeconds(1.5f);
        SetupFirstClear();
    }

    /// <summary>
    /// Chooses the step after the reward animation. A first-clear gift panel appears when the
    /// answer lists stageClear rewards. Otherwise the collected-item popup opens after 1.5 s, or
    /// else the result buttons are enabled after 0.5 s.
    /// </summary>
    void SetupFirstClear()
    {
        if (mGameSaveAns.result.stageClear != null)
        {
            SoundController.Sound.FirstClearpopUP();

            isPlayVideo = true;
            firstGift.SetActive(true);
            // The gift panel's close button becomes clickable after 2.3 s.
            Invoke("ButtonOn", 2.3f);
            // Each reward fills the image and text slot of the same index, so gtRewardImage and
            // gtRewardText need at least as many entries as stageClear.
            for (int i = 0; i < mGameSaveAns.result.stageClear.Length; i++)
            {
                int giftCount = mGameSaveAns.result.stageClear[i].cnt;

                // The type string picks a gtImage sprite; the four cases differ only in that
                // index.
                switch (gtType(mGameSaveAns.result.stageClear[i].type))
                {
                    case 0:
                        gtRewardImage[i].sprite = gtImage[0];
                        gtRewardText[i].text = giftCount.ToString();
                        break;
                    case 1:
                        gtRewardImage[i].sprite = gtImage[1];
                        gtRewardText[i].text = giftCount.ToString();
                        break;
                    case 2:
                        gtRewardImage[i].sprite = gtImage[2];
                        gtRewardText[i].text = giftCount.ToString();
                        break;
                    case 3:
                        gtRewardImage[i].sprite = gtImage[3];
                        gtRewardText[i].text = giftCount.ToString();
                        break;
                }
            }

            // Closes the panel automatically after 5 s; CloseFirstClearGiftPanel cancels this if
            // the button closes it first.
            if (firstGift.activeInHierarchy)
            {
                Invoke("CloseFirstClearGiftPanel", 5f);
            }
        }
        else if (isGetCollecItem == true)
        {
            Invoke("SetGetCollectItemShow", 1.5f);
        }
        else
        {
            Invoke("buttonActive", 0.5f);
        }
    }

    void ButtonOn()
    {
        // Expects the close button to be the panel's first child.
        firstGift.transform.GetChild(0).GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Maps a reward type string to a gtImage index; any unmatched string also yields 0, the same
    /// as gt_hp.
    /// </summary>
    int gtType(string str)
    {
        int Givetame = 0;
        if (str.Equals("gt_hp"))
        {
            Givetame = 0;
        }
        else if (str.Equals("gt_coin"))
        {
            Givetame = 1;
        }
        else if (str.Equals("gt_cashPointFree"))
        {
            Givetame = 2;
        }
        else if (str.Equals("gt_coupon"))
        {
            Givetame = 3;
        }

        return Givetame;
    }

    /// <summary>
    /// Enables the result buttons; the third, the next-stage button according to Fadeout, stays
    /// disabled at level 500 or above.
    /// </summary>
    public void buttonActive()
    {
        winButtons[0].interactable = true;
        winButtons[1].interactable = true;
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel >= 500)
        {
            winButtons[2].interactable = false;
        }
        else
        {
            winButtons[2].interactable = true;
        }
    }

    void Reward()
    {
        RewardPanel.SetActive(true);
    }

    public void RewardPanelClose()
    {
        // Slides the panel to y 10 over 1 s after a 0.1 s delay; the panel stays active.
        iTween.MoveTo(RewardPanel, iTween.Hash("y", 10, "time", 1f, "delay", 0.1f));
    }

    void ShowEffect()
    {
    }


    void offEffect()
    {
    }

    //흥미
    int getBestScore(int score)
    {
        if (score > CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score)
        {
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score = score;
            isBestScore = true;
        }
        return CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score;
    }

    /// <summary>
    /// Adds 250 points per whole second on the timer, using its absolute value: 12000 with -30.7 s
    /// gives 12000 + 30 * 250 = 19500.
    /// </summary>
    int getGameScore(int playerscore, float gametime)
    {
        return (playerscore + ((int)Mathf.Abs(gametime) * 250));
    }

    /// <summary>
    /// Grades 80000 and above as 3 stars, 60000 and above as 2, and anything lower as 1. Only the
    /// three-star case writes unconditionally; the others only raise a lower stored star, so 65000
    /// keeps a stored 3 but lifts a stored 1 to 2.
    /// </summary>
    int getGameStar(int score)
    {
        if (score >= 80000)
        {
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star = 3;
            return 3;
        }
        else if (score >= 60000)
        {
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star < 2)
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star = 2;
            return 2;
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star < 1)
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star = 1;
            return 1;
        }
    }

    /// <summary>
    /// Reveals Stargold[0] through Stargold[star-1] one at a time, 0.8 s apart; star must not
    /// exceed the array length.
    /// </summary>
    IEnumerator StarAnimation(int star)
    {
        for (int i = 0; i < star; i++)
        {
            yield return new WaitForEndOfFrame();
            Stargold[i].SetActive(true);
            yield return new WaitForSeconds(0.8f);
        }
    }

    /// <summary>
    /// Builds the cleared-stage save request from the shared login and zone data, serializes it to
    /// JSON and posts it AES-encrypted, with OnGameSaveAns as the callback.
    /// </summary>
    void SaveData()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> tDataPack = null;
        tDataPack = new Dictionary<string, string>();
        GameSaveReq mGameSaveReq = new GameSaveReq();
        mGameSaveReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        mGameSaveReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        mGameSaveReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        mGameSaveReq.stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        mGameSaveReq.isClear = 1;
        mGameSaveReq.skill = CGamePlayerMgr.GetInst().SkillToString();
        // Coupon count gathered during the round; OnGameSaveAns resets it with initChickencount.
        mGameSaveReq.coupon = EffectSpawner.effect.GetRoundChickencount();
        mGameSaveReq.score = CGamePlayerMgr.GetInst().mGameScore;
        if (CGamePlayerMgr.GetInst().mFBmFriends != null && CGamePlayerMgr.GetInst().mFBmFriends != string.Empty)
        {
            mGameSaveReq.fids = CGamePlayerMgr.GetInst().mFBmFriends;
        }

        string json = string.Empty;
        json = JsonUtility.ToJson(mGameSaveReq);

        AES tAES = new AES();
        // The plain JSON is stored in PlayerPrefs before encryption and removed only when the
        // answer's status is ok.
        PlayerPrefs.SetString("SaveData", json);
        json = tAES.AESEncrypt256(json, CGamePlayerMgr.GetInst().mPass);

        tDataPack.Add("data", json);

        // The version field is sent only when the app version equals this exact string.
        if (Application.version == "9.02")
        {
            tDataPack.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tURL, tDataPack, this, OnGameSaveAns);
    }

    /// <summary>
    /// Handles the save answer. On ok it merges everything the server changed into the shared login
    /// data, rebuilding each derived dictionary right after its source list is replaced. It then
    /// fills the experience and coupon displays, captures the animated values and starts
    /// ShowEffect_Reward. Any other status shows an error popup, and the reward screen is not
    /// animated.
    /// </summary>
    public void OnGameSaveAns(string tJsonString)
    {
        mGameSaveAns = JsonUtility.FromJson<GameSaveAns>(tJsonString);

        // Runs before the status check, so the round's coupon count is cleared even when the save
        // fails.
        EffectSpawner.effect.initChickencount();

        if (mGameSaveAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = mGameSaveAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = mGameSaveAns.result.info.skill;

            // The pending save and skill backups are dropped only after a confirmed save.
            PlayerPrefs.DeleteKey("SaveData");
            PlayerPrefs.DeleteKey("skill");
            CGamePlayerMgr.GetInst().CreateSkillDIC();

            // 획득아이템 갱신
            int getCollectItem = mGameSaveAns.result.collectId;
            if (getCollectItem != 0)
            {
                isGetCollecItem = true;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.collect = mGameSaveAns.result.info.collect;
                CGamePlayerMgr.GetInst().CreatePlayerCollectDIC();
                CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_character = mGameSaveAns.result.list_item_character;
                CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_collectRobot = mGameSaveAns.result.list_item_collectRobot;

                CGamePlayerMgr.GetInst().CreateCharDIC();
                CGamePlayerMgr.GetInst().CreateRobotDIC();
            }

            // 신규기록 갱신
            if (mGameSaveAns.result.isScore == 1)
            {
                // Server levels are 1-based, so level 5 writes mapDataList[4].
                int level = mGameSaveAns.result.mapData.level - 1;
                int score = mGameSaveAns.result.mapData.score;
                int isLock = mGameSaveAns.result.mapData.isLock;
                int star = mGameSaveAns.result.mapData.star;

                isBestScore = true;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].score = score;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].isLock = isLock;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].star = star;
                CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking = mGameSaveAns.result.snsRanking;
            }

            // 신규 스테이지
            if (mGameSaveAns.result.isNextStageOpen == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel = mGameSaveAns.result.info.challengeLevel;

                // Same 1-based conversion for the newly opened stage.
                int level = mGameSaveAns.result.mapDataNext.level - 1;
                int score = mGameSaveAns.result.mapDataNext.score;
                int isLock = mGameSaveAns.result.mapDataNext.isLock;
                int star = mGameSaveAns.result.mapDataNext.star;

                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].score = score;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].isLock = isLock;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].star = star;
            }

            // char 레벨 경험치
            CGamePlayerMgr.GetInst().mLoginAns.result.characterList = mGameSaveAns.result.characterList;
            // The character dictionaries are rebuilt before the selected character's level and
            // experience are read from them.
            CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();
            CGamePlayerMgr.GetInst().CreateCollectDIC();

            int level_char = CGamePlayerMgr.GetInst().mDICPlayerChars[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].level;
            int expr_char = CGamePlayerMgr.GetInst().mDICPlayerChars[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].exp;
            int nextLevelExp_char = CGamePlayerMgr.GetInst().mDICPlayerChars[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].nextLevelExp;
            int getCharExp = mGameSaveAns.result.exp;
            charBonusCoinValue = mGameSaveAns.result.coinCharacter;
            ClearBonusCoinValue = mGameSaveAns.result.coinClear;
            // Feeds the clear bonus label: 100 character coins and 50 collect coins display as
            // 150.
            collectBonusCoin = mGameSaveAns.result.coinCharacter + mGameSaveAns.result.coinCollect;

            // char 레벨 갱신
            if (mGameSaveAns.result.levelUp == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_character = mGameSaveAns.result.list_item_character;
                CGamePlayerMgr.GetInst().CreateCharDIC();

                // At the level cap the bar is emptied to 0 of 0, and the text shows the
                // requirement over itself.
                if (CGamePlayerMgr.GetInst().mLoginAns.result.limitLevel == level_char)
                {
                    charLevel.text = level_char.ToString();
                    charExp.maxValue = 0;
                    charExp.value = 0;
                    Aexp.text = nextLevelExp_char + "/" + nextLevelExp_char;
                    charGetExp.text = "Max Level";
                }
                else
                {
                    levelUpParticle.SetActive(true);
                    Invoke("LevelUpSound", 3.5f);
                    charLevel.text = level_char.ToString();
                    Aexp.text = expr_char + "/" + nextLevelExp_char;
                    charExp.maxValue = nextLevelExp_char;
                    charExp.value = expr_char;

                    charGetExp.text = "LevelUP";
                }
            }
            else
            {
                if (CGamePlayerMgr.GetInst().mLoginAns.result.limitLevel == level_char)
                {
                    charLevel.text = level_char.ToString();
                    charExp.maxValue = 0;
                    charExp.value = 0;
                    Aexp.text = nextLevelExp_char + "/" + nextLevelExp_char;
                    charGetExp.text = "Max Level";
                }
                else
                {
                    charLevel.text = level_char.ToString();
                    Invoke("ExpUpSound", 3.5f);
                    Aexp.text = expr_char + "/" + nextLevelExp_char;
                    charExp.maxValue = nextLevelExp_char;
                    charExp.value = expr_char;
                    charGetExp.text = "+" + getCharExp + "exp";
                }
            }

            // 쿠폰, 점수갱신
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon + mGameSaveAns.result.coupon;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = mGameSaveAns.result.info.coin;

            // Shows the timer's whole seconds as a positive number: -30.7 shows 30.
            TimeBonus.text = ((int)Mathf.Abs(Timer.timer.GameTime)).ToString();
            getSocore = mGameSaveAns.result.score;
            Best.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score.ToString();
            star = mGameSaveAns.result.star;
            rcoin = mGameSaveAns.result.coin;
            rcoupon = mGameSaveAns.result.coupon;

            mainCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();

            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("ShowEffect_Reward");

            // GA 체크 클리어 횟수
            SA.Analytics.Google.Manager.Client.SendEventHit(CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel + " Stage", "Result", "Win", 1, false);
        }
        else
        {
            CErrorMsgMold tMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tMold.SetErrorMsgSave(mGameSaveAns.reason, mGameSaveAns.result);
        }

    }

    /// <summary>
    /// i is the button: 2 (the next stage) moves the current level on, so the map opens its
    /// popup (CMapSelectMold: mCurrentLevel + 1 == currentLevel); the others go to the map.
    /// </summary>
    public void Fadeout(int i)
    {
        fadeoutPanel.SetActive(true);
        if (i == 2)
            CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel++;
        Timer.timer.GoMap();
    }

    /// <summary>
    /// Only stores the values; Update does the counting. Nothing changes when there is no label.
    /// </summary>
    public void StartCounter(int startValue, int endValue, float speed)
    {
        if (m_TextLabel != null)
        {
            m_DisplayNumber = startValue;
            m_DestinationNumber = endValue;
            m_CountSpeed = speed;
        }
    }

    /// <summary>
    /// Groups thousands with commas: 1234567 becomes 1,234,567. Zero gives an empty string because
    /// every digit placeholder is #.
    /// </summary>
    public string GetThousandCommaText(int data)
    {
        return string.Format("{0:#,###}", data);
    }


    /// <summary>
    /// Moves the displayed score by speed times frame time toward the destination, clamps it there
    /// and stops by zeroing the speed. Counting down also floors the value at 0. The score text is
    /// written only while counting.
    /// </summary>
    void Update()
    {
        if (m_CountSpeed != 0)
        {
            if (countDirection == COUNT_TYPE.DECREASE)
            {
                m_DisplayNumber -= m_CountSpeed * Time.deltaTime;
                if (m_DisplayNumber <= m_DestinationNumber)
                {
                    m_DisplayNumber = m_DestinationNumber;
                    m_CountSpeed = 0;

                    if (m_DisplayNumber < 0)
                    {
                        m_DisplayNumber = 0;
                    }
                }
            }
            else
            {
                m_DisplayNumber += m_CountSpeed * Time.deltaTime;

                if (m_DisplayNumber > m_DestinationNumber)
                {
                    m_DisplayNumber = m_DestinationNumber;
                    m_CountSpeed = 0;
                }
            }

            Score.text = GetThousandCommaText((int)m_DisplayNumber).ToString();
        }
    }

    public void SkipAnimation()
    {
    }

    /// <summary>
    /// Called by both the close button and the 5 s Invoke; the active check and CancelInvoke keep
    /// the follow-up from running twice. It continues to the collected-item popup or the buttons
    /// without the delays SetupFirstClear uses.
    /// </summary>
    public void CloseFirstClearGiftPanel()
    {
        if (!firstGift.activeInHierarchy)
            return;

        CancelInvoke("CloseFirstClearGiftPanel");
        firstGift.SetActive(false);

        if (isGetCollecItem == true)
        {
            SetGetCollectItemShow();
        }
        else
        {
            buttonActive();
        }
    }

    public void OnClick_GetCollectItemMoldClose()
    {
        mpCollectGetMold.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the collected item id and current level to the popup before building it.
    /// </summary>
    void SetGetCollectItemShow()
    {
        mpCollectGetMold.getItemType = mGameSaveAns.result.collectId;
        mpCollectGetMold.level = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        mpCollectGetMold.Create();
    }

    #region SoundPlay

    void EE()
    {
    }

    void LevelUpSound()
    {
        SoundController.Sound.LevelUp();
    }

    void ExpUpSound()
    {
        SoundController.Sound.ExpUp();
    }
    public void ScoreUpSound()
    {
        SoundController.Sound.UpScore();
    }
    #endregion
}
