using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the three stars of the level popup. Create and SetMapInfoPopUp must run before
/// SetStarCount.
/// </summary>
public class CPopStar : MonoBehaviour
{
    public CStarPanel[] mpStarPanelArray;
    public CMapInfoPopUp mpMapInfoPopUp;

    private int mStarCount;

    public void SetMapInfoPopUp(CMapInfoPopUp tpMapInfoPopUp)
    {
        mpMapInfoPopUp = tpMapInfoPopUp;
    }


    // 데이터 생성
    public void Create()
    {
        // 하위 계층에 달려있는 CStarPanel을 가져오는 함수 GetComponentsInChildren
        mpStarPanelArray = GetComponentsInChildren<CStarPanel>();
    }

    // 별모양 세팅
    public void SetStarCount(int tStarCount)
    {
        // 얻은 별 개수 저장
        mStarCount = tStarCount;

        // 별 3칸을 돌며 세팅
        for (int i = 0; i < 3; i++)
        {
            // 얻은 별의 수만큼 활성화된 별로 표시
            if (i < mStarCount)
            {
                // Sprite 1 is an earned star and sprite 0 an empty one. A count above 3 shows
                // three stars, and zero or less shows none; at least three CStarPanel children are
                // required.
                mpStarPanelArray[i].gameObject.GetComponent<Image>().sprite = mpMapInfoPopUp.mpMapInfoPopUpMold.mpStarSprite[1];
            }
            // 그 이외는 비활성화된채로 나옴
            else
            {
                mpStarPanelArray[i].gameObject.GetComponent<Image>().sprite = mpMapInfoPopUp.mpMapInfoPopUpMold.mpStarSprite[0];
            }
        }
    }
}
