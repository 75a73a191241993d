/*
 * Marker that attaches itself to a stage object, centres on it, draws above its siblings and then
 * shows itself.
 */
using UnityEngine;

public class CPFPointPanel : MonoBehaviour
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
        // 위치변경
        transform.SetParent(tpStageObject.gameObject.transform, true);
        transform.localPosition = new Vector3(0, 0, 0);

        
        // Levels 10, 20 and so on get 1.5 scale; the map passes 10 for a stage's tenth object.
        if (level % 10 == 0)
        {
            transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        }
        else
            transform.localScale = new Vector3(1, 1, 1);
        
        // 위치
        transform.SetAsLastSibling();
        Open();
    }
}
