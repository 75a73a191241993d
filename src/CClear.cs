using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 스테이지 클리어 별
/// </summary>
public class CClear : MonoBehaviour {
    // Stage 이미지 오브젝트
    public CStar[] mpCStarArray;
    // 별 갯수
    private int mStarCount;
    // 스테이지 오브젝트
    private CStageObject mpStageObject;

    /// <summary>
    /// 활성화
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 비활성화
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 클리어 별 생성 함수
    /// </summary>
    public void Create()
    {
        // Must run before SetStarCount. Stars are taken in child order.
        mpCStarArray = gameObject.GetComponentsInChildren<CStar>();
    }

    /// <summary>
    /// 별 갯수 변경하는 함수
    /// </summary>
    public void SetStarCount(int tStarCount)
    {
        mStarCount = tStarCount;

        // With zero stars the first child is hidden; otherwise the parent's Image is turned off.
        if (mStarCount == 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.parent.GetComponent<Image>().enabled = false;
        }

        // Always three slots, so at least three CStar children are needed. For example, 2 stars
        // give slots 0 and 1 sprite [1] and slot 2 sprite [0].
        for (int i = 0; i < 3; ++i)
        {
            if (i < mStarCount)
            {
                // SetStageObject must have been called first, or mpStageObject is null.
                mpCStarArray[i].gameObject.GetComponent<Image>().sprite = mpStageObject.mpStage.mpMapSelectMold.mpStarSprite[1];
            }
            else
            {
                mpCStarArray[i].gameObject.GetComponent<Image>().sprite = mpStageObject.mpStage.mpMapSelectMold.mpStarSprite[0];
            }
        }
    }

    /// <summary>
    /// 스테이지 오브젝트 연결
    /// </summary>
    public void SetStageObject(CStageObject tpStageObject)
    {
        mpStageObject = tpStageObject;
    }
}
