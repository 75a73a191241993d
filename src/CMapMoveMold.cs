/*
 * Moves the world map between stages by sliding the map container 720 units per stage. It handles
 * next, previous, challenge-level and SNS-event moves, a home exit and a minimap toggle. Each move
 * hides and disables the navigation buttons, shows a blocking background, and opens the stages on
 * the path with StageActive. A coroutine then lerps the position over about 0.5 s. When the map
 * arrives, the coroutine closes the passed stages with StageActiveFalse, updates
 * mpMapSelectScene.mStage and restores the buttons. mPos and mTimer hold the state of the slide in
 * progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class CMapMoveMold : MonoBehaviour
{
    [SerializeField]
    public CMapSelectScene mpMapSelectScene;
    /// <summary>
    /// Lerp progress from 0 to 1 for the current slide; adding deltaTime/0.5 per frame finishes in
    /// about half a second. It is reset to 0 on arrival.
    /// </summary>
    float mTimer;
    /// <summary>
    /// Map position when the slide started. Next and previous targets are computed as this value
    /// plus or minus 720 on x.
    /// </summary>
    public Vector3 mPos = new Vector3(0, 0, 0);
    /// <summary>
    /// Each handle lets its own coroutine stop itself once the map has arrived.
    /// </summary>
    Coroutine co_StartNextEvent;
    Coroutine co_StartPrevEvent;
    Coroutine co_StartChallengeStageEvent;
    Coroutine co_StartSnsEvent;
    public CNextMapBtn mpNextMapBtn;
    public CPrevMapBtn mpPrevMapBtn;
    public CHomeBtn mpHomeBtn;
    public CMapMoveBtn mpMapMoveBtn;
    public CChallengeStageBtn mpChallengeStageBtn;
    public CSnsShareEventBtn mpSnsShareBtn;


    public GameObject mpBackGround;
    public GameObject[] stageScrollView;
    public GameObject fadeoutPanel;

    public bool isMinimMapOpen;
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the map's position through mpMapSelectScene, so SetMapSelectScene must be called
    /// first. mpMapMoveBtn and mpSnsShareBtn are not looked up here and keep their inspector
    /// values.
    /// </summary>
    public void Create()
    {
        mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;

        mpNextMapBtn = GetComponentInChildren<CNextMapBtn>();
        mpPrevMapBtn = GetComponentInChildren<CPrevMapBtn>();
        mpHomeBtn = GetComponentInChildren<CHomeBtn>();
        mpChallengeStageBtn = GetComponentInChildren<CChallengeStageBtn>();

        // An event stage of 0 or less hides the SNS button.
        if (CGamePlayerMgr.GetInst().mSnsEventStage <= 0)
        {
            mpSnsShareBtn.gameObject.SetActive(false);
        }
    }

    public void SetMapSelectScene(CMapSelectScene tpMapSelectScene)
    {
        mpMapSelectScene = tpMapSelectScene;
    }

    /// <summary>
    /// Covers five buttons; mpMapMoveBtn is only closed and reopened, never disabled.
    /// </summary>
    public void ButtonFalse()
    {
        mpNextMapBtn.EnabledFalse();
        mpPrevMapBtn.EnabledFalse();
        mpChallengeStageBtn.EnabledFalse();
        mpSnsShareBtn.EnabledFalse();
        mpHomeBtn.EnabledFalse();
    }
    public void ButtonTrue()
    {
        mpNextMapBtn.EnabledTrue();
        mpPrevMapBtn.EnabledTrue();
        mpChallengeStageBtn.EnabledTrue();
        mpSnsShareBtn.EnabledTrue();
        mpHomeBtn.EnabledTrue();
    }

    public void OnClickBtn_Home()
    {
        SoundController.Sound.Click();

        // Invoke runs on scaled time, so timeScale is reset to 1 first so that GoHome fires after
        // 0.3 s.
        Time.timeScale = 1;
        fadeoutPanel.SetActive(true);

        Invoke("GoHome",0.3f);
    }

    void GoHome()
    {
        // The target scene is stored on the manager before the intermediate loading scene is
        // loaded.
        CGamePlayerMgr.GetInst().targetScene = "Main";
        SceneManager.LoadScene("LoadingScene_map");
    }

    public void OnClickBtn_SnsShareEvent()
    {
        SoundController.Sound.WorldMapMoving();
        mpBackGround.SetActive(true);
        mpNextMapBtn.Close();
        mpPrevMapBtn.Close();
        mpChallengeStageBtn.Close();
        mpHomeBtn.Close();
        mpMapMoveBtn.Close();
        ButtonFalse();
        co_StartSnsEvent = StartCoroutine(StartSnsEvent());

    }

    public void OnClickBtn_ChallengeStage()
    {
        SoundController.Sound.WorldMapMoving();
        mpBackGround.SetActive(true);
        mpNextMapBtn.Close();
        mpPrevMapBtn.Close();
        mpChallengeStageBtn.Close();
        mpHomeBtn.Close();
        mpMapMoveBtn.Close();
        ButtonFalse();
        co_StartChallengeStageEvent = StartCoroutine(StartChallengeStageEvent());
    }

    public void OnClickBtn_NextMapBtn()
    {
        SoundController.Sound.WorldMapMoving();
        // Allows mStage only from 0 to Length - 2, so mStage + 1 is a valid index; with 5 stages,
        // 0–3 can move forward.
        if (mpMapSelectScene.mStage >= 0 && mpMapSelectScene.mStage < mpMapSelectScene.mpMapSelectMold.mpStageArray.Length - 1)
        {
            // The start is taken fresh, so the slide ends exactly one stage to the left of where
            // the map is now.
            mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
            mpBackGround.SetActive(true);
            // Opens both the current and the next stage before sliding, so both are visible during
            // the move.
            StageActive(mpMapSelectScene.mStage, mpMapSelectScene.mStage + 1);
            mpNextMapBtn.Close();
            mpPrevMapBtn.Close();
            mpChallengeStageBtn.Close();
            mpHomeBtn.Close();
            mpMapMoveBtn.Close();
            ButtonFalse();
            co_StartNextEvent = StartCoroutine(StartNextEvent());
            // Runs before the coroutine changes mStage, so it still sees the old stage index.
            mpMapSelectScene.mpSmallMapMold.RefreshSmallMap();
        }
    }

    public void OnClickBtn_PrevMapBtn()
    {
        SoundController.Sound.WorldMapMoving();
        // Requires mStage of at least 1, so mStage - 1 is a valid index.
        if (mpMapSelectScene.mStage >= 1 && mpMapSelectScene.mStage < mpMapSelectScene.mpMapSelectMold.mpStageArray.Length)
        {
            mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
            mpBackGround.SetActive(true);
            StageActive(mpMapSelectScene.mStage, mpMapSelectScene.mStage - 1);
            mpNextMapBtn.Close();
            mpPrevMapBtn.Close();
            mpChallengeStageBtn.Close();
            mpHomeBtn.Close();
            mpMapMoveBtn.Close();
            ButtonFalse();
            co_StartPrevEvent = StartCoroutine(StartPrevEvent());
            mpMapSelectScene.mpSmallMapMold.RefreshSmallMap();
        }
    }

    /// <summary>
    /// Converts mSnsEventStage into a stage index (value / 10) and a level (value % 10). For
    /// example, 47 gives stage 4 and level 7, which marks mpStageObject[6]. 40 gives level 0, so
    /// the last level of stage 3 is used, at index 9 with the label 10. 5 gives stage 0 and level
    /// 5.
    /// </summary>
    IEnumerator StartSnsEvent()
    {
        int tNum0 = CGamePlayerMgr.GetInst().mSnsEventStage / 10;
        int tStage = 0;
        int tLevel = 0;
        if (tNum0 == 0)
        {
            tLevel = CGamePlayerMgr.GetInst().mSnsEventStage % 10;
        }
        else
        {
            tStage = tNum0;
            tLevel = CGamePlayerMgr.GetInst().mSnsEventStage % 10;
        }

        // Values 300–309 have a tens part of 30 and are set to stage 29, level 10.
        if (tStage == 30)
        {
            tStage -= 1;
            tLevel = 10;
        }

        if (tLevel > 0)
        {
            StageActive(mpMapSelectScene.mStage, tStage);
            mpMapSelectScene.mpMapSelectMold.mpPFPointPanel.SetPoint(mpMapSelectScene.mpMapSelectMold.mpStageArray[tStage].mpStageObject[tLevel - 1], tLevel);
        }
        else if (tStage > 0 && tLevel == 0)
        {
            tStage -= 1;
            tLevel = 9;
            StageActive(mpMapSelectScene.mStage, tStage);
            mpMapSelectScene.mpMapSelectMold.mpPFPointPanel.SetPoint(mpMapSelectScene.mpMapSelectMold.mpStageArray[tStage].mpStageObject[tLevel], 10);
        }

        // Levels 1–5 scroll the stage view to y 900 and later levels to y 80; the level-0 path
        // sets 9 and so uses 80.
        if (tLevel < 6)
        {
            stageScrollView[tStage].GetComponent<RectTransform>().localPosition = new Vector2(0f, 900f);
        }
        else
        {
            stageScrollView[tStage].GetComponent<RectTransform>().localPosition = new Vector2(0f, 80f);
        }

        mpMapSelectScene.mpSmallMapMold.RefreshSmallMap();
        mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
        // Lerp clamps t at 1, so once mTimer reaches 1 the position equals the target and the next
        // frame takes the arrival branch. The target x is tStage * -720; for example, stage 4
        // gives -2880.
        while (true)
        {
            yield return null;
            if (mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition == new Vector3(tStage * -720, 0, 0))
            {
                // Closes the stages between the old and the new index but keeps the destination
                // open.
                StageActiveFalse(tStage, mpMapSelectScene.mStage);
                mpMapSelectScene.mStage = tStage;
                mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
                mTimer = 0;
                mpNextMapBtn.Open();
                mpPrevMapBtn.Open();
                mpChallengeStageBtn.Open();
                mpHomeBtn.Open();
                mpMapMoveBtn.Open();
                ButtonTrue();
                mpBackGround.SetActive(false);
                // StartCoroutine returned at the first yield, so this handle is already set and
                // ends the endless loop.
                StopCoroutine(co_StartSnsEvent);
            }
            else
            {
                mTimer += Time.deltaTime / 0.5f;
                mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition = Vector3.Lerp(mPos, new Vector3(tStage * -720, 0, 0), mTimer);
            }
        }
        
    }

    /// <summary>
    /// Works the same way as StartSnsEvent but uses challengeLevel. Values 500–509 are set to stage
    /// 49, level 10.
    /// </summary>
    IEnumerator StartChallengeStageEvent()
    {
        int tNum0 = CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel / 10;
        int tStage = 0;
        int tLevel = 0;
        if (tNum0 == 0)
        {
            tLevel = CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel % 10;
        }
        else
        {
            tStage = tNum0;
            tLevel = CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel % 10;
        }

        if (tStage == 50)
        {
            tStage -= 1;
            tLevel = 10;
        }

        if (tLevel > 0)
        {
            StageActive(mpMapSelectScene.mStage, tStage);
            mpMapSelectScene.mpMapSelectMold.mpPFPointPanel.SetPoint(mpMapSelectScene.mpMapSelectMold.mpStageArray[tStage].mpStageObject[tLevel - 1], tLevel);
        }
        else if (tStage > 0 && tLevel == 0)
        {
            tStage -= 1;
            tLevel = 9;
            StageActive(mpMapSelectScene.mStage, tStage);
            mpMapSelectScene.mpMapSelectMold.mpPFPointPanel.SetPoint(mpMapSelectScene.mpMapSelectMold.mpStageArray[tStage].mpStageObject[tLevel], 10);
        }


        if (tLevel < 6)
        {
            stageScrollView[tStage].GetComponent<RectTransform>().localPosition = new Vector2(0f, 900f);
        }
        else
        {
            stageScrollView[tStage].GetComponent<RectTransform>().localPosition = new Vector2(0f, 80f);
        }

        mpMapSelectScene.mpSmallMapMold.RefreshSmallMap();
        mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
        while (true)
        {
            yield return null;
            if (mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition == new Vector3(tStage * -720, 0, 0))
            {
                StageActiveFalse(tStage, mpMapSelectScene.mStage);
                mpMapSelectScene.mStage = tStage;
                mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
                mTimer = 0;
                mpNextMapBtn.Open();
                mpPrevMapBtn.Open();
                mpChallengeStageBtn.Open();
                mpHomeBtn.Open();
                mpMapMoveBtn.Open();
                ButtonTrue();
                mpBackGround.SetActive(false);
                StopCoroutine(co_StartChallengeStageEvent);
            }
            else
            {
                mTimer += Time.deltaTime / 0.5f;
                mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition = Vector3.Lerp(mPos, new Vector3(tStage * -720, 0, 0), mTimer);
            }
        }

    }
    /// <summary>
    /// Slides from mPos to mPos - 720 on x. mPos does not change during the slide, so the start and
    /// the target stay fixed until arrival, when mStage is incremented.
    /// </summary>
    IEnumerator StartNextEvent()
    {
        while (true)
        {
            yield return null;
            if (mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition == mPos - new Vector3(720, 0, 0))
            {
                StageActiveFalse(mpMapSelectScene.mStage + 1, mpMapSelectScene.mStage);
                mpMapSelectScene.mStage = mpMapSelectScene.mStage + 1;
                mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
                mTimer = 0;
                mpNextMapBtn.Open();
                mpPrevMapBtn.Open();
                mpChallengeStageBtn.Open();
                mpHomeBtn.Open();
                mpMapMoveBtn.Open();
                ButtonTrue();
                mpBackGround.SetActive(false);
                StopCoroutine(co_StartNextEvent);
            }
            else
            {
                mTimer += Time.deltaTime / 0.5f;
                mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition = Vector3.Lerp(mPos, mPos - new Vector3(720, 0, 0), mTimer);
            }
        }
    }

    /// <summary>
    /// Mirrors StartNextEvent: it slides 720 to the right and decrements mStage on arrival.
    /// </summary>
    IEnumerator StartPrevEvent()
    {
        while (true)
        {
            yield return null;
            if (mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition == mPos + new Vector3(720, 0, 0))
            {
                StageActiveFalse(mpMapSelectScene.mStage - 1, mpMapSelectScene.mStage);
                mpMapSelectScene.mStage = mpMapSelectScene.mStage - 1;
                mPos = mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
                mTimer = 0;
                mpNextMapBtn.Open();
                mpPrevMapBtn.Open();
                mpChallengeStageBtn.Open();
                mpHomeBtn.Open();
                mpMapMoveBtn.Open();
                ButtonTrue();
                mpBackGround.SetActive(false);
                StopCoroutine(co_StartPrevEvent);
            }
            else
            {
                mTimer += Time.deltaTime / 0.5f;
                mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition = Vector3.Lerp(mPos, mPos + new Vector3(720, 0, 0), mTimer);
            }
        }
    }

    public void OnClickBtn_MapMove()
    {
        SoundController.Sound.TabButtonClick();
        if(!isMinimMapOpen)
        {
            MinimapOpen();
        }
        else
        {
            MinimapClose();
        }
       
    }
    
    /// <summary>
    /// Does not reopen the navigation buttons that MinimapOpen hid. It also switches the toggle's
    /// first child icon back on and its second child off.
    /// </summary>
    public void MinimapClose()
    {
        mpMapSelectScene.mpSmallMapMold.Close();
        isMinimMapOpen = false;
        mpMapMoveBtn.transform.GetChild(0).gameObject.SetActive(true);
        mpMapMoveBtn.transform.GetChild(1).gameObject.SetActive(false);

    }
    /// <summary>
    /// Keeps mpMapMoveBtn visible so the same button can close the minimap again.
    /// </summary>
    public void MinimapOpen()
    {
        mpNextMapBtn.Close();
        mpPrevMapBtn.Close();
        mpChallengeStageBtn.Close();
        mpHomeBtn.Close();
        mpMapSelectScene.mpSmallMapMold.Open();
        isMinimMapOpen = true;
        mpMapMoveBtn.transform.GetChild(0).gameObject.SetActive(false);
        mpMapMoveBtn.transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens every stage from tCurrent to tMove inclusive when they are at most 3 apart; farther
    /// jumps open only the destination. For example, 2→4 opens 2, 3 and 4, 2→8 opens only 8, and
    /// equal values open nothing.
    /// </summary>
    public void StageActive(int tCurrent, int tMove)
    {
        if (Mathf.Abs(tCurrent - tMove) > 3)
        {
            mpMapSelectScene.mpMapSelectMold.mpStageArray[tMove].Open();
        }
        else if (tCurrent < tMove)
        {
            for (int i = tCurrent; i <= tMove; i++)
            {
                mpMapSelectScene.mpMapSelectMold.mpStageArray[i].Open();
            }
        }
        else if (tCurrent > tMove)
        {
            for (int i = tCurrent; i >= tMove; i--)
            {
                mpMapSelectScene.mpMapSelectMold.mpStageArray[i].Open();
            }
        }

    }

    /// <summary>
    /// Closes stages from tPrev toward tCurrent, excluding tCurrent. For example, tCurrent 4 and
    /// tPrev 2 close 2 and 3, while equal values close nothing.
    /// </summary>
    public void StageActiveFalse(int tCurrent, int tPrev)
    {
        if (tCurrent < tPrev)
        {
            for (int i = tPrev; i > tCurrent; i--)
            {
                mpMapSelectScene.mpMapSelectMold.mpStageArray[i].Close();
            }
        }
        else if (tCurrent > tPrev)
        {
            for (int i = tPrev; i < tCurrent; i++)
            {
                mpMapSelectScene.mpMapSelectMold.mpStageArray[i].Close();
            }
        }

    }
}
