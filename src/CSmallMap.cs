/*
 * Minimap container. Create collects the CsmallmapBody children in hierarchy order and gives each
 * its index and a back-reference, so body i is the one the mold uses for stage i.
 */
using UnityEngine;

public class CSmallMap : MonoBehaviour {
    public CsmallmapBody[] mpSmallmapBodyArray;
    public CSmallMapMold mpSmallMapMold;

    // mapselectmapmold에서 만들어준다
    public void Create()
    {
        mpSmallmapBodyArray = GetComponentsInChildren<CsmallmapBody>();
        for (int i = 0; i < mpSmallmapBodyArray.Length; i++)
        {
            // 인덱스 설정
            mpSmallmapBodyArray[i].SetStageIndex(i);
            mpSmallmapBodyArray[i].SetSmallMap(this);
        }
    }

    public void Open()
    {
    }

    public void Close()
    {
    }

    public void SetSmallMapMold(CSmallMapMold tpSmallMapMold)
    {
        mpSmallMapMold = tpSmallMapMold;
    }
}
