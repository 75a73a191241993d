/*
 * Simple overlay element that shows or hides its own game object.
 */
using UnityEngine;

public class CSmallMapAttribue : MonoBehaviour
{
    // 열기
    public void Open()
    {
        gameObject.SetActive(true);
    }

    // 닫기
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
