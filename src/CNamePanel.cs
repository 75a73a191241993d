using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/*
 * ------------------------------------------
 * 
 * 클래스명 : CNamePanel
 * 설  명 : 프로필 열기/닫기
 * 
 * ------------------------------------------
 */
public class CNamePanel : MonoBehaviour
{
  protected Animator mpAniMator;
  public bool mIsEvent = false;
  public enum STATE { 
    OPEN,
    CLOSE,
    STAND
  };
  public STATE mState = STATE.CLOSE;

  // Start is called before the first frame update
  void Start()
  {
    mpAniMator = GetComponent<Animator>();
  }

  public void OnClickBtn_NamePanel()
  {
    // Clicks are ignored while mIsEvent is set, and only EventEnd clears it. If EventEnd never
    // runs, the panel can't be toggled again.
    if (!mIsEvent) // 이벤트 애니메이션or 이벤트 전환 시간 아닐때만 실행
    {
      if (mState == STATE.CLOSE) // 패널이 닫혀 있을 때 열린 상태로 전환
      {
        mIsEvent = true;
        mState = STATE.OPEN;
        // NickOpen is saved as 2 when the panel opens and as 1 when it closes.
        PlayerPrefs.SetInt("NickOpen", 2);
        mpAniMator.SetTrigger("Open");
      }
      else
      {
        mIsEvent = true;
        mState = STATE.CLOSE;
        PlayerPrefs.SetInt("NickOpen", 1);
        mpAniMator.SetTrigger("Close");
      }
    }
  }

  public void EventEnd()
  {
    // 이벤트 상태 갱신
    mIsEvent = false;
  }
}
