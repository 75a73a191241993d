using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 챌린지 스테이지 버튼
/// </summary>
public class CChallengeStageBtn : MonoBehaviour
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
    /// 버튼 비활성화
    /// </summary>
    public void EnabledFalse()
    {
        // Disabling the Button component blocks clicks. Unlike interactable, it does not switch to
        // the disabled look.
        gameObject.GetComponent<Button>().enabled = false;

    }

    /// <summary>
    /// 버튼 활성화
    /// </summary>
    public void EnabledTrue()
    {
        gameObject.GetComponent<Button>().enabled = true;

    }
}
