using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 현재 스테이지
/// </summary>
public class CCurrent : MonoBehaviour
{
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
    /// 위치 변경 함수
    /// </summary>
    public void SetPosition(float tPosX)
    {
        // Only x changes. y is kept, and z becomes 0 through the two-argument Vector3 constructor.
        transform.localPosition = new Vector3(tPosX, transform.localPosition.y);
    }
}
