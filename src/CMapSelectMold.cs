/*
 * Builds the stage map. It wires and creates every CStage under the child CMapSelect, then spawns
 * an SNS event marker and two point-panel markers and places them on stage objects for the SNS
 * event level, the challenge level and the current level. Each level value is split into a stage
 * index (value / 10) and a position in that stage (value % 10); a remainder of 0 means the tenth
 * object of the previous stage. SetMapSelectScene must run before Create, because SetNextStage
 * reaches the next-stage panel through the scene.
 */
using UnityEngine;

public class CMapSelectMold : MonoBehaviour {
    public CStage[] mpStageArray;
    public CMapSelectScene mpMapSelectScene;
    public Sprite[] mpStarSprite;
    public CMapSelect mpMapSelect;

    public CPFPointPanel mpPFPointPanel;
    public CPFPointPanel mpPFPointPanel_Next;
    public CPFSnsPointerPanel mpPFsnsPointer;
    public CMapMoveMold mpMoveMold;

    private void Start()
    {
        mpMoveMold = mpMoveMold.GetComponent<CMapMoveMold>();
    }

    // 데이터 생성
    public void Create()
    {
        mpMapSelect = gameObject.GetComponentInChildren<CMapSelect>();
        mpStageArray = mpMapSelect.GetComponentsInChildren<CStage>();
        
        for (int i = 0; i < mpStageArray.Length; i++)
        {
            // Each stage gets its child order as its index before Create, because CStage.Create
            // reads map data entries index*10 through index*10+9.
            mpStageArray[i].SetIndex(i);
            mpStageArray[i].SetMapSelectMold(this);
            mpStageArray[i].Create();
        }

        // SNS 이벤트 포인트
        if (CGamePlayerMgr.GetInst().mSnsEventStage > 0)
        {
            CPFSnsPointerPanel snsPointerPanel;
            int eventStage;
            int Tstage = 0;
            int Tlevel = 0;
  
            eventStage = CGamePlayerMgr.GetInst().mSnsEventStage;
            snsPointerPanel = Resources.Load<CPFSnsPointerPanel>("Prefabs/PFsnspointer");
            mpPFsnsPointer = Instantiate(snsPointerPanel);
            mpPFsnsPointer.Close();
            
            // Example: event level 37 gives stage 3 and level 7, so the marker sits on object 6 of
            // stage 3; event level 30 gives stage 3, level 0 and moves below to object 9 of stage
            // 2.
            int TCheck = (eventStage / 10);
            if (TCheck == 0)
            {
                Tlevel = eventStage % 10;
            }
            else
            {
                Tstage = TCheck;
                Tlevel = eventStage % 10;
            }

            if (Tlevel > 0)
            {
                mpPFsnsPointer.SetPoint(mpStageArray[Tstage].mpStageObject[Tlevel - 1], Tlevel);
            }
            else if ((Tstage > 0) && (Tlevel == 0))
            {
                Tstage = Tstage - 1;
                Tlevel = 9;
                // Passing 10 instead of the index makes the panel use its larger tenth-level
                // scale.
                mpPFsnsPointer.SetPoint(mpStageArray[Tstage].mpStageObject[Tlevel], 10);
            }
        }

        //포인트패널 
        CPFPointPanel pointPanel = Resources.Load<CPFPointPanel>("Prefabs/PFPointPanel");
        mpPFPointPanel = Instantiate(pointPanel);
        // Both panels stay hidden until SetPoint places them, so a level value of 0 leaves them
        // closed.
        mpPFPointPanel.Close();

        CPFPointPanel pointPanelNext = Resources.Load<CPFPointPanel>("Prefabs/PFPointPanel_Next");
        mpPFPointPanel_Next = Instantiate(pointPanelNext);
        mpPFPointPanel_Next.Close();

        // 다음 스테이지 표시
        SetNextStage();

        int stage = 0;
        int level = 0;
        
        // Same split as above: currentLevel 23 gives stage 2 and level 3, so stage 2 is opened and
        // the panel goes on its object 2.
        stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel / 10;
        if (stage == 0)
        {
            level = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel % 10;
        }
        else
        {
            level = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel % 10;
        }
       
        // 포인트
        if (level > 0)
        {
            mpStageArray[stage].Open();
            mpPFPointPanel.SetPoint(mpStageArray[stage].mpStageObject[level-1], level);

            // When the stored current level is exactly one past mCurrentLevel, the start popup for
            // that level opens automatically.
            if (CGamePlayerMgr.GetInst().mCurrentLevel + 1 == CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel)
            {
                mpStageArray[stage].mpStageObject[level - 1].OnClickBtn_StartPopup();
            }
        }
        else if ((stage > 0) && (level == 0))
        {
            stage = stage - 1;
            level = 9;
            mpStageArray[stage].Open();
            mpPFPointPanel.SetPoint(mpStageArray[stage].mpStageObject[level], 10);

            if (CGamePlayerMgr.GetInst().mCurrentLevel + 1 == CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel)
            {
                mpStageArray[stage].mpStageObject[level].OnClickBtn_StartPopup();
            }
        }
        
        // If currentLevel is 0, neither branch runs and the view stays at stage 0.
        mpMapSelectScene.mStage = stage;
        // Stages sit 720 units apart here, so stage 3 puts the map at x = -2160.
        mpMapSelect.transform.localPosition = new Vector3(stage * -720, 0, 0);

        // Levels 0 to 5 put the stage's scroll view at y 900 and levels 6 to 9 at y 80; the
        // moved-back case uses level 9, so it gets 80.
        if(level < 6)
        {
            mpMoveMold.stageScrollView[stage].GetComponent<RectTransform>().localPosition = new Vector2(0, 900);
        }
        else
            mpMoveMold.stageScrollView[stage].GetComponent<RectTransform>().localPosition = new Vector2(0, 80);
    }

    // 열기
    public void Open()
    {
        gameObject.SetActive(true);
    }

    // 닫기
    public void Close()
    {
        gameObject.SetActive(false);
    }

    // SetMapScene
    public void SetMapSelectScene(CMapSelectScene tpMapSelectScene)
    {
        mpMapSelectScene = tpMapSelectScene;
    }

    //다음 스테이지 표시
    private void SetNextStage()
    {
        int stage = 0;
        int level = 0;

        stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel / 10;
        if (stage == 0)
        {
            level = CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel % 10;
        }
        else
        {
            level = CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel % 10;
        }
        
        // Challenge levels of 500 and above clamp to the last object of stage 49, which is drawn
        // at the larger tenth-level scale.
        if (stage >= 50)
        {
            stage = 49;
            level = 10;
        }

        // 포인트
        if (level > 0)
        {
            // A challenge level of 0 matches neither branch and leaves the next-stage panel
            // hidden.
            mpMapSelectScene.mpMapSelectMold.mpPFPointPanel_Next.SetPoint(mpMapSelectScene.mpMapSelectMold.mpStageArray[stage].mpStageObject[level - 1], level);
        }
        else if ((stage > 0) && (level == 0))
        {
            stage = stage - 1;
            level = 9;
            mpMapSelectScene.mpMapSelectMold.mpPFPointPanel_Next.SetPoint(mpMapSelectScene.mpMapSelectMold.mpStageArray[stage].mpStageObject[level], 10);
        }
    }
}
