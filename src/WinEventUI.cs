/*
 * Shows the result screen for a cleared event stage. Start sets the character portrait and the
 * stage-number sprites, then posts the save request. The request carries counters read from
 * PlayerPrefs and is encrypted JSON. OnGameSaveEventAns then fills the rank and score digit rows,
 * the exp bar and the coin and coupon counters. It ends in a timed coroutine that enables the
 * result buttons. The PlayerPrefs "eventstagemode" value is kept in mode and picks both the server
 * method (score or time) and which result is displayed. isBestScore is set by the response and
 * read later by ShowEffect_Reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class WinEventUI : MonoBehaviour
{
    bool cheater;
    /// <summary>
    /// Assigned in Start to this component.
    /// </summary>
    public static WinEventUI win;

    public GameObject[] Stargold;
    public GameObject ShowStar;
    public Image equipCharacter;

    //Score
    public Text Score;

    //Bonus Time
    public Text TimeBonus;

    //Score Sprite
    private List<CPFClearNum> mpScoreList;

    /// <summary>
    /// Parent for the digit prefabs created by SetScoreNum.
    /// </summary>
    public GameObject mpScorePanel;

    /// <summary>
    /// Parent for the digit prefabs created by SetRankNum.
    /// </summary>
    public GameObject mpRankPanel;

    public Sprite[] mClearFont;

    //New Record
    public Text Best;
    /// <summary>
    /// Set when the server reports isScore == 1 or when getBestScore raises the stored best;
    /// ShowEffect_Reward reads it to show the new-record badge.
    /// </summary>
    bool isBestScore;


    //Coin
    public Text Coin;
    public Text charBonusCoin;
    public Text clearBonusCoin;
    public GameObject newRecord;



    //Coupon
    public Text Coupon;
    public Text mainCoupon;


    int playerScore;

    /// <summary>
    /// In time mode this is sent as the score and formatted into timescoretext.
    /// </summary>
    public float eventTimeScore;

    int star;

    public Text currentLevel;

    public GameObject RewardPanel;

    /// <summary>
    /// buttonActive enables indices 0 and 1, so at least two buttons must be assigned.
    /// </summary>
    public Button[] winButtons;

    public GameObject fadeoutPanel;



    private List<CPFClearNum> mpRankList;
    public GameObject mpIf1Text;
    public GameObject mpElseText;


    public Text charLevel;
    public Slider charExp;
    public Text charGetExp;
    public Text Aexp;
    public GameObject levelUpParticle;

    //첫 클리어 보상 관련
    public GameObject firstGift;
    public Image[] gtRewardImage;
    public Text[] gtRewardText;
    public Sprite[] gtImage;

    //이벤트 시간 기록 종료 텍스트
    public Text timescoretext;


    GameSaveAns tGameSaveEventAns;

    bool isPlayVideo;

    /// <summary>
    /// 0 selects "game.save.event" and score display; 1 selects "game.save.event.time" and time
    /// display. Any other value sets neither.
    /// </summary>
    int mode;


    private void Start()
    {
        // This is the same component as this, stored in the static win.
        win = this.gameObject.GetComponent<WinEventUI>();

        int selectedCharacterID = CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId;

        System.Text.StringBuilder sb = new System.Text.StringBuilder("Images/Char/");
        sb.Append(selectedCharacterID);

        // Characters with at most 3 slots use the "m" sprite, others "mc"; for example id 12 with
        // 4 slots loads "Images/Char/12mc".
        if (CGamePlayerMgr.GetInst().mDICCharInfo[selectedCharacterID].slotCnt <= 3)
        {
            sb.Append("m");
            this.equipCharacter.sprite = Resources.Load<Sprite>(sb.ToString());
        }

        else
        {
            sb.Append("mc");
            this.equipCharacter.sprite = Resources.Load<Sprite>(sb.ToString());

        }

        NumberImageSetting(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage);


        // The save request is posted here, during Start.
        EventSaveData();


        // Falls back to a Text on this object; StartCounter does nothing while m_TextLabel is
        // null.
        if (m_TextLabel == null)
        {
            m_TextLabel = this.gameObject.GetComponent<Text>();
        }

    }

    /// <summary>
    /// Waits 1.3 s, shows the new-record badge and sound plus 0.5 s if isBestScore, waits 1.5 s
    /// more, then enables the buttons 0.5 s later (about 3.3 s, or 3.8 s with a record).
    /// </summary>
    IEnumerator ShowEffect_Reward()
    {
        yield return new WaitForSeconds(0.3f);

        yield return new WaitForSeconds(1f);

        if (isBestScore)
        {
            this.newRecord.SetActive(true);
            SoundController.Sound.NewRecord();
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(1.5f);

        Invoke("buttonActive", 0.5f);

    }


    void SetupFirstClear()
    {
        Invoke("buttonActive", 0.5f);
    }

    /// <summary>
    /// Enables the Button on the first child of firstGift.
    /// </summary>
    void ButtonOn()
    {
        this.firstGift.transform.GetChild(0).GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Maps a reward type string to an index; any unrecognised string returns 0, the same as
    /// "gt_hp".
    /// </summary>
    int gtType(string str)
    {
        int result = 0;

        if (str.Equals("gt_hp"))
        {
            result = 0;
        }
        else if (str.Equals("gt_coin"))
        {
            result = 1;
        }
        else if (str.Equals("gt_cashPointFree"))
        {
            result = 2;
        }
        else if (str.Equals("gt_coupon"))
        {
            result = 3;
        }

        return result;
    }

    public void buttonActive()
    {
        this.winButtons[0].interactable = true;
        this.winButtons[1].interactable = true;
    }

    void Reward()
    {
        this.RewardPanel.SetActive(true);
    }
    /// <summary>
    /// Slides the reward panel to y = 10 over 1 s after a 0.1 s delay.
    /// </summary>
    public void RewardPanelClose()
    {
        iTween.MoveTo(this.RewardPanel, iTween.Hash("y", 10, "time", 1f, "delay", 0.1f));
    }
    void ShowEffect()
    {

    }

    void offEffect()
    {

    }

    /// <summary>
    /// mapDataList is indexed by currentLevel - 1, so levels are 1-based. The stored best only
    /// rises, and the method returns the stored value, not the argument.
    /// </summary>
    int getBestScore(int score)
    {
        if (score > CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score)
        {
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score = score;
            isBestScore = true;
        }

        return CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score;
    }

    int getGameScore(int playerscore, float gametime)
    {
        // The absolute time is truncated before multiplying: score 1000 and time -12.7 give 1000 +
        // 12 * 250 = 4000.
        return playerscore + (int)Mathf.Abs(gametime) * 250;
    }

    int getGameStar(int score)
    {
        // 3 stars overwrite the stored star; the 2- and 1-star branches only raise it. So 65000
        // with a stored 3 returns 2 but keeps 3.
        if (score >= 80000)
        {
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star = 3;
            return 3;
        }

        else if (score >= 60000)
        {
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star < 2)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star = 2;
            }
            return 2;
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star < 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].star = 1;
            }

            return 1;
        }


    }

    /// <summary>
    /// Turns on Stargold[0] to Stargold[star-1] one by one, 0.8 s apart; star must not exceed the
    /// array length.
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



    #region 이벤트 스테이지 저장
    /// <summary>
    /// Builds and posts the event save request; the answer goes to OnGameSaveEventAns.
    /// </summary>
    void EventSaveData()
    {
        this.mode = PlayerPrefs.GetInt("eventstagemode", 0);

        // Must run before the counter fields are copied into the request below.
        setting();

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> args = null;

        args = new Dictionary<string, string>();

        GameSaveEventReq req = new GameSaveEventReq();

        req.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        req.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;

        req.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        // Every request from this screen is sent as a clear.
        req.isClear = 1;

        if (mode == 0)
        {
            req.method = "game.save.event";
        }

        if (mode == 1)
        {
            req.method = "game.save.event.time";
        }

        req.skill = CGamePlayerMgr.GetInst().EventSkillToString();

        req.moveCnt = moveCnt;
        req.touchCnt = touchCnt;
        req.leftTime = leftTime;
        req.leftMove = leftMove;
        req.coupon = EffectSpawner.effect.GetRoundChickencount();


        req.sArray = GameController.action.ToArrayS();

        // In score mode both score and b carry mGameScore; in time mode both carry eventTimeScore.
        if (mode == 0)
        {
            req.score = CGamePlayerMgr.GetInst().mGameScore;
            req.b = CGamePlayerMgr.GetInst().mGameScore;
        }

        if (mode == 1)
        {
            req.score = this.eventTimeScore;
            req.b = this.eventTimeScore;
        }

        string tJsonString = string.Empty;

        tJsonString = JsonUtility.ToJson(req);

        AES aes = new AES();

        // The JSON is encrypted with AESEncrypt256 using the player manager's mPass, and only the
        // encrypted text is sent, under "data".
        tJsonString = aes.AESEncrypt256(tJsonString, CGamePlayerMgr.GetInst().mPass);

        args.Add("data", tJsonString);

        // The version argument is added only when the app version string is exactly "9.02".
        if (Application.version == "9.02")
        {
            args.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, args, this, OnGameSaveEventAns);
    }

    /// <summary>
    /// Parses the save answer. On "ok" it updates the local player data and the result UI;
    /// otherwise it shows an error panel and still enables the buttons.
    /// </summary>
    public void OnGameSaveEventAns(string tJsonString)
    {

        GameSaveEventAns tAns = JsonUtility.FromJson<GameSaveEventAns>(tJsonString);

        if (tAns.status == "ok")
        {
            SetRankNum(tAns.result.rank);

            if (mode == 0)
            {
                SetScoreNum((int)tAns.result.score);
            }

            if (mode == 1)
            {
                string[] tScoreArr;

                // Splits the time on '.': 12.5 shows "12" and "5", and a whole 12 shows "12" and
                // "0".
                tScoreArr = this.eventTimeScore.ToString().Split('.');
                this.timescoretext.text = tScoreArr[0] + ".<size=55>" + (tScoreArr.Length > 1 ? tScoreArr[1] : "0") + " 초</size>";
            }

            // Rank 1 shows mpIf1Text; every other rank shows mpElseText.
            if (tAns.result.rank == 1)
            {
                this.mpIf1Text.SetActive(true);
                this.mpElseText.SetActive(false);
            }
            else
            {
                this.mpIf1Text.SetActive(false);
                this.mpElseText.SetActive(true);
            }

            if (tAns.result.isScore == 1)
            {
                isBestScore = true;
            }

            // The character list is replaced and the dictionaries rebuilt first, so the level and
            // exp read below come from the list in this response.
            CGamePlayerMgr.GetInst().mLoginAns.result.characterList = tAns.result.characterList;
            CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();
            CGamePlayerMgr.GetInst().CreateCollectDIC();

            int selectedCharacterID = CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId;

            int preLv = CGamePlayerMgr.GetInst().mDICPlayerChars[selectedCharacterID].level;
            int preExp = CGamePlayerMgr.GetInst().mDICPlayerChars[selectedCharacterID].exp;
            int preNextExp = CGamePlayerMgr.GetInst().mDICPlayerChars[selectedCharacterID].nextLevelExp;


            int gainedExp = tAns.result.exp;

            int charBonusCoinCnt = tAns.result.coinCharacter;
            // The displayed clear bonus is character coins plus collection coins.
            int allBonusCoinCnt = tAns.result.coinCharacter + tAns.result.coinCollect;

            // On level-up the character table from the answer replaces the local one before the
            // max-level check.
            if (tAns.result.levelUp == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_character = tAns.result.list_item_character;
                CGamePlayerMgr.GetInst().CreateCharDIC();

                // At limitLevel the bar is zeroed and "Max Level" shown, with no sound or
                // particle.
                if (CGamePlayerMgr.GetInst().mLoginAns.result.limitLevel == preLv)
                {
                    charLevel.text = preLv.ToString();
                    charExp.maxValue = 0;
                    charExp.value = 0;
                    this.Aexp.text = preNextExp + "/" + preNextExp;
                    charGetExp.text = "Max Level";
                }
                else
                {
                    this.levelUpParticle.SetActive(true);
                    Invoke("LevelUpSound", 3.5f);
                    charLevel.text = preLv.ToString();
                    this.Aexp.text = preExp + "/" + preNextExp;
                    charExp.maxValue = preNextExp;
                    charExp.value = preExp;
                    charGetExp.text = "LevelUP";
                }
            }
            else
            {
                if (CGamePlayerMgr.GetInst().mLoginAns.result.limitLevel == preLv)
                {
                    charLevel.text = preLv.ToString();
                    charExp.maxValue = 0;
                    charExp.value = 0;
                    this.Aexp.text = preNextExp + "/" + preNextExp;
                    charGetExp.text = "Max Level";
                }
                else
                {
                    charLevel.text = preLv.ToString();
                    Invoke("ExpUpSound", 3.5f);
                    this.Aexp.text = preExp + "/" + preNextExp;
                    charExp.maxValue = preNextExp;
                    charExp.value = preExp;
                    charGetExp.text = "+" + gainedExp.ToString() + "exp";
                }
            }

            clearBonusCoin.text = allBonusCoinCnt.ToString();
            // Coupons are added to the local total, while coin is overwritten with the server's
            // value.
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon + tAns.result.coupon;

            CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = tAns.result.info.coin;

            TimeBonus.text = ((int)Mathf.Abs(Timer.timer.GameTime)).ToString();

            // Counts this component's number from 0 to the score at score * 0.6 per second, so it
            // takes about 1.67 s for any nonzero score.
            StartCounter(0, (int)tAns.result.score, ((int)tAns.result.score * 0.6f));

            //베스트큐브
            this.Best.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score.ToString();

            this.star = tAns.result.star;


            int coinCnt = tAns.result.coin;

            int coupon = tAns.result.coupon;

            //Coin, Coupon 숫자 증가하면서 텍스트 변경
            this.Coin.GetComponent<IncreaseCountText>().StartCounter(0, coinCnt, coinCnt * 0.6f);
            // Coins count at 0.6 × total per second (about 1.67 s); coupons count at a fixed 60
            // per second.
            this.Coupon.GetComponent<IncreaseCountText>().StartCounter(0, coupon, (60f));
            this.mainCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
            StartCoroutine("ShowEffect_Reward");

        }

        // fail
        else
        {
            // An error prefab is created with the reason and result, and the buttons are still
            // enabled after 0.5 s.
            CErrorMsgMold tPF = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            tPF.SetErrorMsgGameSaveEvent(tAns.reason, tAns.result);

            Invoke("buttonActive", 0.5f);
        }
    }

    //페이드 아웃
    public void Fadeout(int i)
    {
        // Shows the fade panel, then hands off to Timer.GoMap.
        this.fadeoutPanel.SetActive(true);
        Timer.timer.GoMap();
    }

    #endregion





    //---------------카운트 업 함수 들임, 권한이슈 문제 --------------------

    //숫자 증가 시작
    public void StartCounter(int startValue, int endValue, float speed)
    {
        // Only resets the counter state; Update moves m_DisplayNumber toward m_DestinationNumber.
        if (m_TextLabel != null)
        {
            m_DisplayNumber = startValue;
            m_DestinationNumber = endValue;
            m_CountSpeed = speed;
        }
    }

    //천단위로 ","를 표시한 Text 반환
    public string GetThousandCommaText(int data)
    {
        // The "#,###" format gives "1,234,567" for 1234567 and an empty string for 0.
        return string.Format("{0:#,###}", data);
    }


    public enum COUNT_TYPE
    {
        INCREASE,
        DECREASE
    }

    //숫자 증감시키는 것을 표시할 Text
    public Text m_TextLabel;

    //0일때 증가, 1일때 감소
    public COUNT_TYPE countDirection;

    //표시 숫자
    public float m_DisplayNumber;

    //목표 숫자
    public float m_DestinationNumber;

    //숫자를 증감시키는 속도
    public float m_CountSpeed = 50f;

    public GameObject EndingVideo;

    int moveCnt;
    int touchCnt;
    int leftMove;
    int leftTime;
    int b;

    /// <summary>
    /// Each frame moves m_DisplayNumber by m_CountSpeed * deltaTime toward the destination. With
    /// speed 600 at 60 fps that is 10 per frame, so 0 to 1000 takes about 1.67 s.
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
                    // Speed 0 stops further updates until StartCounter sets a new speed.
                    m_CountSpeed = 0;

                    // A decreasing count never ends below 0, even when the destination is
                    // negative.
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
                    // Overshoot is clamped to the destination so the final value is exact.
                    m_DisplayNumber = m_DestinationNumber;
                    m_CountSpeed = 0;


                }

            }

        }
    }

    public void SkipAnimation()
    {
    }

    //첫 클리어 보상 닫기 버튼
    public void CloseFirstClearGiftPanel()
    {
        // Closing the first-clear gift panel enables the result buttons right away.
        this.firstGift.SetActive(false);
        buttonActive();
    }

    void EE()
    {

    }

    /// <summary>
    /// Called by name through Invoke 3.5 s after a level-up answer.
    /// </summary>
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

    /// <summary>
    /// Copies the counters stored in PlayerPrefs, defaulting to 0, into the fields sent by
    /// EventSaveData.
    /// </summary>
    void setting()
    {
        moveCnt = PlayerPrefs.GetInt("moveCnt", 0);
        touchCnt = PlayerPrefs.GetInt("touchCnt", 0);
        leftMove = PlayerPrefs.GetInt("leftMove", 0);
        leftTime = PlayerPrefs.GetInt("leftTime", 0);
        b = 0;
    }

    /// <summary>
    /// Destroys any previous digits, then splits the score into digits from least significant up
    /// and places each one further left. Most digits step 60, a 1 steps 55, and after a 1 the steps
    /// are 5 smaller. For 110 the digits 0, 1, 1 land at -60, -115 and -165. A score of 0 creates
    /// no digits.
    /// </summary>
    public void SetScoreNum(int tScore)
    {
        int tCnt;

        if (this.mpScoreList == null)
        {
            this.mpScoreList = new List<CPFClearNum>();
        }
        else
        {
            for (tCnt = 0; tCnt < this.mpScoreList.Count; tCnt++)
            {
                this.mpScoreList[tCnt].Destroy();
            }

            this.mpScoreList.Clear();

            this.mpScoreList = null;
            this.mpScoreList = new List<CPFClearNum>();
        }

        List<int> tMyScoreDate = null;

        tMyScoreDate = new List<int>();

        while (tScore != 0)
        {
            tMyScoreDate.Add(tScore % 10);
            tScore = tScore / 10;
        }

        float tPowVal = 0.0f;

        for (int i = 0; i < tMyScoreDate.Count; i++)
        {
            CPFClearNum tPF = Instantiate<CPFClearNum>(Resources.Load<CPFClearNum>("Prefabs/PFClearNum"));

            tPF.SetWinEventUI(this);
            tPF.transform.SetParent(this.mpScorePanel.transform);

            tPF.SetNum2(tMyScoreDate[i] % 10);

            tPF.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            if (tMyScoreDate[i] == 1)
            {
                if (i != 0 && tMyScoreDate[i - 1] == 1)
                {
                    tPowVal -= 50.0f;
                }
                else
                {
                    tPowVal -= 55.0f;
                }
            }
            else
            {
                if (i != 0 && tMyScoreDate[i - 1] == 1)
                {
                    tPowVal -= 55.0f;
                }
                else
                {
                    tPowVal -= 60.0f;
                }
            }

            tPF.transform.localPosition = new Vector3(tPowVal, 0.0f, 0.0f);

            this.mpScoreList.Add(tPF);
        }
    }

    /// <summary>
    /// Splits a stage number into hundreds, tens and ones and shows one to three sprites. 7 shows
    /// one image with the mold at (67, 0); 42 shows two at (39, 23); 105 shows 1, 0, 5 at (0, 23).
    /// </summary>
    private void NumberImageSetting(int num)
    {
        int n1 = 0; int n2 = 0; int n3 = 0;

        if (num >= 100)
        {
            n1 = num / 100;
            num -= (n1 * 100);
        }
        if (num >= 10)
        {
            n2 = num / 10;
            num -= (n2 * 10);
        }
        if (num < 10) { n3 = num; }


        // A leading zero is skipped only when both hundreds and tens are 0; 105 still reaches the
        // three-image branch.
        if (n1 == 0 && n2 == 0)
        {
            Levelmold.transform.localPosition = new Vector2(67f, 0);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(false);
            levelT[2].gameObject.SetActive(false);

            levelT[0].sprite = levelNum[n3];
        }
        if (n1 == 0 && n2 > 0)
        {
            Levelmold.transform.localPosition = new Vector2(39f, 23f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(false);

            levelT[0].sprite = levelNum[n2];
            levelT[1].sprite = levelNum[n3];
        }
        if (n1 > 0)
        {
            Levelmold.transform.localPosition = new Vector2(0f, 23f);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(true);

            levelT[0].sprite = levelNum[n1];
            levelT[1].sprite = levelNum[n2];
            levelT[2].sprite = levelNum[n3];
        }
    }

    public GameObject Levelmold;
    public Sprite[] levelNum;
    public Image[] levelT;

    /// <summary>
    /// Works like SetScoreNum but at 0.7 scale with steps of 45, 40 and 35. A rank of 0 creates no
    /// digits.
    /// </summary>
    public void SetRankNum(int tRank)
    {
        int tCnt;

        if (this.mpRankList == null)
        {
            this.mpRankList = new List<CPFClearNum>();
        }
        else
        {
            for (tCnt = 0; tCnt < this.mpRankList.Count; tCnt++)
            {
                this.mpRankList[tCnt].Destroy();
            }

            this.mpRankList.Clear();

            this.mpRankList = null;
            this.mpRankList = new List<CPFClearNum>();
        }

        List<int> tMyRankDate = null;

        tMyRankDate = new List<int>();

        while (tRank != 0)
        {
            tMyRankDate.Add(tRank % 10);
            tRank = tRank / 10;
        }

        float tPowVal = 0.0f;

        for (int i = 0; i < tMyRankDate.Count; i++)
        {
            CPFClearNum tPF = Instantiate<CPFClearNum>(Resources.Load<CPFClearNum>("Prefabs/PFClearNum"));

            tPF.SetWinEventUI(this);
            tPF.transform.SetParent(this.mpRankPanel.transform);

            tPF.SetNum2(tMyRankDate[i] % 10);

            tPF.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);

            if (tMyRankDate[i] == 1)
            {
                if (i != 0 && tMyRankDate[i - 1] == 1)
                {
                    tPowVal -= 35.0f;
                }
                else
                {
                    tPowVal -= 40.0f;
                }
            }
            else
            {
                if (i != 0 && tMyRankDate[i - 1] == 1)
                {
                    tPowVal -= 40.0f;
                }
                else
                {
                    tPowVal -= 45.0f;
                }
            }

            tPF.transform.localPosition = new Vector3(tPowVal, 0.0f, 0.0f);

            this.mpRankList.Add(tPF);
        }
    }

}
