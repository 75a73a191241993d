using UnityEngine;

public class CWinListClickPanel : MonoBehaviour {

    public CWinListPanel mpWinListPanel;

    void OnMouseExit() // 드래그를 빠져나왔을 때
    {
    }

    void OnMouseUp() // 업 상태일 때
    {

    }

    /// <summary>
    /// Unity calls this every frame while dragging, so the list recomputes its rows continuously.
    /// </summary>
    void OnMouseDrag() // 드래그, 내용 업데이트
    {
        mpWinListPanel.PageChange();
    }
}
