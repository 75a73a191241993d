/*
 * SNS event marker, placed the same way as the point panel: reparented to the stage object,
 * centred, moved last among its siblings and shown.
 */
using UnityEngine;

public class CPFSnsPointerPanel : MonoBehaviour
{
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

    public void SetPoint(CStageObject tpStageObject, int level)
    {
        //위치변경
        transform.SetParent(tpStageObject.gameObject.transform, true);
        transform.localPosition = new Vector3(0, 0, 0);

        // Multiples of 10, including the 10 passed for a tenth object, get double scale.
        if (level % 10 == 0)
        {
            transform.localScale = new Vector3(2, 2, 1.0f);
        }
        else
            transform.localScale = new Vector3(1, 1, 1);

        // 위치
        transform.SetAsLastSibling();
        Open();
    }
}
