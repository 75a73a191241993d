/*
 * One map page of ten levels. Create finds its background and stage objects, fills the first ten
 * from the login map data, and hides the page until Open is called.
 */
using UnityEngine;

public class CStage : MonoBehaviour {
    public CBackground mpBackground;
    public CStageObject[] mpStageObject;

    private int mIndex;

    public CMapSelectMold mpMapSelectMold;
    public CSetDropItemMold mpItemDropMold;

    public void Create()
    {
        // 하위 계층에 달려있는 CBackground를 가져오는 함수 GetComponentInChildren
        mpBackground = GetComponentInChildren<CBackground>();

        // 하위 계층에 달려있는 CStageObject를 가져오는 함수 GetComponentsInChildren
        mpStageObject = GetComponentsInChildren<CStageObject>();

        // 맵 오브젝트 정보를 가져온다.
        int tMapDataIndex = 0;
        for (int a = 0; a < 10; a++)
        {
            // SetIndex must run first. Stage 2 reads entries 20 to 29, so the page needs at least
            // ten CStageObject children and mapDataList must reach index*10+9.
            tMapDataIndex = mIndex * 10 + a;
            mpStageObject[a].SetStage(this);
            mpStageObject[a].Create();
            mpStageObject[a].SetMapData(CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[tMapDataIndex]);
        }
        mpItemDropMold.Create();
        Close();
    }

    // 인덱스 셋
    public void SetIndex(int tIndex)
    {
        mIndex = tIndex;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetMapSelectMold(CMapSelectMold tpMapSelectMold)
    {
        mpMapSelectMold = tpMapSelectMold;
    }
}
