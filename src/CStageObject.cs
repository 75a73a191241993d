/*
 * One level button on the map. Create finds its clear, lock and label children, and SetMapData
 * shows either the stars or the lock for its level. Clicking an unlocked level moves the point
 * marker here, records it as the current level, and opens the refreshed map info popup.
 */
using UnityEngine;
using SA.Analytics.Google;
using Facebook.Unity;

public class CStageObject : MonoBehaviour {
    private int mIndex;

    public CClear mpClear;
    public CLock mpLock;
    public TextMesh mpStageLevel;
    
    public int mIsLock;

    public CStage mpStage;

    public void SetStage(CStage tpStage)
    {
        mpStage = tpStage;
    }

    public void Create()
    {
        mpClear = gameObject.GetComponentInChildren<CClear>();
        mpLock = gameObject.GetComponentInChildren<CLock>();
        mpStageLevel = gameObject.GetComponentInChildren<TextMesh>();

        // CClear gets its back-reference before its own Create runs.
        mpClear.SetStageObject(this);
        mpClear.Create();
    }

    // 데이터 맵 정보 세팅
    public void SetMapData(LoginResult.Info.MapDataList tMapDataList)
    {
        // mIndex holds the level number from the map data, not the child position; it feeds the
        // label, the marker scale and currentLevel.
        mIndex = tMapDataList.level;
        mIsLock = tMapDataList.isLock;

        // isLock 0 means unlocked; any other value shows the lock and hides the stars.
        if(mIsLock==0)
        {
            mpLock.Close();
            mpClear.Open();
            mpClear.SetStarCount(tMapDataList.star);


        }
        else
        {
            mpLock.Open();
            mpClear.Close();

        }
        mpStageLevel.text = mIndex.ToString();
    }

    //열기
    public void Open()
    {
        gameObject.SetActive(true);
    }

    //닫기
    public void Close()
    {
        gameObject.SetActive(false);
    }

    // 스테이지를 누르는 경우
    public void OnClickBtn_StartPopup()
    {
        // Locked levels ignore the click entirely, with no sound. For unlocked levels, the
        // currentLevel written below is the level CMapSelectMold.Create points at the next time it
        // runs.
        if(mIsLock == 0)
        {
            // 사운드
            SoundController.Sound.Click();
            // 스테이지 누른 후 팝업 생성하는 위치
            mpStage.mpMapSelectMold.mpPFPointPanel.SetPoint(this, mIndex);

            // 캐릭터가 특정 스테이지를 내 현재 스테이지로 인식
            CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel = mIndex;

            // 맵 팝업 오픈
            mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.Open();
            // 맵 팝업 레벨텍스트 갱신
            mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.LevelTextView();
            // 맵 팝업 별 개수 갱신
            mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.StarView();
            mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.SetScore();
            // 맵 팝업 미션 갱신
            mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.MissionView();
            // 맵 팝업 획득가능 아이템 갱신
            mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.SetCollectDropItem(mIndex);
            // Stage ranking opens only when PlayerPrefs holds a non-empty uuid and the Facebook
            // SDK reports a logged-in user.
            if (PlayerPrefs.GetString("uuid") != string.Empty)
            {
                if (FB.IsLoggedIn)
                {
                    // 맵 팝업 스테이지 랭크 갱신
                    mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.mpStageRank.Open();
                    mpStage.mpMapSelectMold.mpMapSelectScene.mpMapInfoPopUpMold.mpStageRank.StageRankCreate();
                }
            }
        }
    }
}
