/*
 * Minimap overlay. Create builds the CSmallMap and marks the player's challenge stage. Open and
 * Close show or hide the background and trigger the popup animations, and Close also reopens the
 * map-move buttons. RefreshSmallMap opens the challenge marker on one stage body and the lock on
 * every later body.
 */
using UnityEngine;

public class CSmallMapMold : MonoBehaviour {
    public CMapSelectScene mpMapSelectScene;
    public CSmallMap mpSmallMap;
    public CCurrent mpCurrent;
    public GameObject mpBackGround;
    public GameObject scrollView;

    public void Create()
    {
        // Create must run before the other methods, since they all use mpSmallMap.
        mpSmallMap = GetComponentInChildren<CSmallMap>();
        mpCurrent = GetComponentInChildren<CCurrent>();
        mpSmallMap.SetSmallMapMold(this);
        mpSmallMap.Create();
        RefreshSmallMap();
    }

    public void Open()
    {
        mpBackGround.SetActive(true);
        scrollView.GetComponent<Animator>().SetTrigger("MinimapPopup");
    }

    public void Close()
    {
        mpBackGround.SetActive(false);
        scrollView.GetComponent<Animator>().SetTrigger("MinimapPopdown");
        // Closing brings back five map-move buttons: challenge, home, next, map move and previous.
        mpMapSelectScene.mpMapMoveMold.mpChallengeStageBtn.Open();
        mpMapSelectScene.mpMapMoveMold.mpHomeBtn.Open();
        mpMapSelectScene.mpMapMoveMold.mpNextMapBtn.Open();
        mpMapSelectScene.mpMapMoveMold.mpMapMoveBtn.Open();
        mpMapSelectScene.mpMapMoveMold.mpPrevMapBtn.Open();
    }

    public void SetMapSelectScene(CMapSelectScene tpMapSelectScene)
    {
        mpMapSelectScene = tpMapSelectScene;
    }

    // 최신화 
    public void RefreshSmallMap()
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

        // A remainder of 0 means the tenth level of the previous stage, so challengeLevel 30 marks
        // body 2 and locks bodies 3 onward, while 34 marks body 3.
        if ((stage > 0) && (level == 0))
        {
            stage = stage - 1;
        }

        // The stage index is used as is, so the level value must map to an existing body.
        mpSmallMap.mpSmallmapBodyArray[stage].mpChallenge.Open();

        for (int i = stage + 1; i < mpSmallMap.mpSmallmapBodyArray.Length; i++)
        {
            mpSmallMap.mpSmallmapBodyArray[i].mpLock.Open();
        }
    }

    //입력받은 스테이지 포인트 표시
    public void RefreshSmallMap(int stage)
    {
        // Marks the same way as the overload with no parameter, but for a level value given by the
        // caller.
        int intstage = stage;
        int Tstage = 0;
        int Tlevel = 0;

        Tstage = intstage / 10;
        if (Tstage == 0)
        {
            Tlevel = intstage % 10;
        }
        else
        {
            Tlevel = intstage % 10;
        }

        if ((Tstage > 0) && (Tlevel == 0))
        {
            Tstage = Tstage - 1;
        }

        mpSmallMap.mpSmallmapBodyArray[Tstage].mpChallenge.Open();

        for (int i = Tstage + 1; i < mpSmallMap.mpSmallmapBodyArray.Length; i++)
        {
            mpSmallMap.mpSmallmapBodyArray[i].mpLock.Open();
        }
    }

    //전맵 버튼 비활성
    public void EnabledFalse()
    {
        // Turns off every body's button so the minimap ignores clicks; EnabledTrue turns them back
        // on.
        for (int i = 0; i < mpSmallMap.mpSmallmapBodyArray.Length; i++)
        {
            mpSmallMap.mpSmallmapBodyArray[i].EnabledFalse();
        }
    }
    //전맵 버튼 활성
    public void EnabledTrue()
    {
        for (int i = 0; i < mpSmallMap.mpSmallmapBodyArray.Length; i++)
        {
            mpSmallMap.mpSmallmapBodyArray[i].EnabledTrue();
        }
    }
}
