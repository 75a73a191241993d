using UnityEngine;
using UnityEngine.UI;

public class Slidermanager : MonoBehaviour
{
    // 콘텐츠를 호출
    public GameObject Content;
    // 콘텐츠의 Transform을 호출
    private Transform Content_transform;

    public GameObject[] SmallMapMarker;

    public Button Bt_next;
    public Button Bt_pre;
    

    public GameObject fade;

    

    // 실제 slidermanager를 호출
    public static Slidermanager slidermanager = null;

    /// <summary>
    /// Stays within 0..9 through Next and Previous; it indexes SmallMapMarker.
    /// </summary>
    public int SliderCount = 0;

    public int mapStage = 0;

    // 다른 스크립트 호출시 시작 순서가 들어있음. awake -> start -> update
    // awake = 컴포넌트 내 변수를 생성.
    void Awake()
    {
        // Invoke waits in scaled time, so a zero time scale would stall mapP, NextGo and PreGo.
        Time.timeScale = 1;
        // Single static handle; the last Slidermanager to wake replaces any earlier one.
        slidermanager = this;

        Content_transform = Content.transform;
    }

    
    private void Start()
    {
        // SLIDERCOUNT라는 key값으로 SliderCount 의 값을 가져옴. Default 값 = 0
        SliderCount = PlayerPrefs.GetInt("SLIDERCOUNT", 0);
        // Saved value is not clamped; anything outside 0..9 fails in SmallMapMarking.
        mapStage = PlayerPrefs.GetInt("MAPSTAGE", 0);
        Debug.Log("MAPCOUNT" + PlayerPrefs.GetInt("SLIDERCOUNT"));
        Debug.Log("MAPSTAGE" + PlayerPrefs.GetInt("MAPSTAGE"));
        // 1초뒤에 메서드를 다시 호출 하여 작동 시킨다. 1초안에 콘텐츠나 변수들이 모두 생성 되지 않은 상태에서 움직일려고 하므로. 1초동안 다른연산들이 실행됨.
        Invoke("mapP", 1);
    }

    void mapP()
    {
        // 해당 스테이지의 값으로 이동.
        SmallMapMarking(SliderCount);
        // For SliderCount 3 the content shifts 21.6 units left of its starting x.
        Content_transform.localPosition = new Vector2(Content_transform.localPosition.x - 7.2f * SliderCount, Content_transform.localPosition.y);
        // 해당 스테이지의 값으로 짧은 숫자로 수정해서 이동을 하면 움직이지 않기 때문에 우회 시켜서 진행. 캔버스가 1080*1920 이므로 value 값이 이 값에 7.2배를 해서 렌더링 되기 때문에 7.2를 곱함.
    }

    public void SceneOpen()
    {
        // Off then on so the fade restarts even when it is already active.
        fade.SetActive(false);
        fade.SetActive(true);
    }
    
    void SmallMapMarking(int map)
    {
        // Assumes at least ten markers; a shorter array throws here.
        for (int i = 0; i < 10; i++)
        {
            SmallMapMarker[i].SetActive(false);
        }
        SmallMapMarker[map].SetActive(true);

    }

    

    public void Next()
    {
        // Upper bound 9 keeps the count at most 9 after the increment.
        if (SliderCount >= 0 && SliderCount < 9)
        {
            fade.SetActive(false);
            fade.SetActive(true);
            // Buttons stay off until NextGo runs, so a second tap cannot move twice.
            Bt_next.interactable = false;
            Bt_pre.interactable = false;
            SliderCount++;
            // 0.15초가 지난후 해당 메서드를 호출하여 움직임.
            Invoke("NextGo", 0.15f);
        }
    }

    void NextGo()
    {
        // One 7.2 step per count, matching mapP, keeps position and count in line.
        Content_transform.localPosition = new Vector2(Content_transform.localPosition.x - 7.2f, Content_transform.localPosition.y);
        Bt_next.interactable = true;
        Bt_pre.interactable = true;
        SmallMapMarking(SliderCount);
    }

    public void Previous()
    {
        if (SliderCount > 0 && SliderCount < 10)
        {
            fade.SetActive(false);
            fade.SetActive(true);
            Bt_next.interactable = false;
            Bt_pre.interactable = false;
            SliderCount--;
            Invoke("PreGo", 0.15f);
        }
    }

    void PreGo()
    {
        Content_transform.localPosition = new Vector2(Content_transform.localPosition.x + 7.2f, Content_transform.localPosition.y);
        Bt_next.interactable = true;
        Bt_pre.interactable = true;
        SmallMapMarking(SliderCount);
    }

    
  
}
