/*
 * Counts an obstacle down to its removal. Taps on its collider and a once-per-second coroutine
 * both lower touchCnt, and each change redraws the count as two digit sprites. A tap resets delay,
 * so the timed countdown waits during tapping. Tapping to zero grants bonus power, while the timed
 * countdown reaching zero destroys Pobj.
 */
using UnityEngine;
using System.Collections;

public class ObstacleTouch : MonoBehaviour
{
    public int touchCnt;
    public TextMesh cntText;
    public Animator mpSlimeAnimator;

    bool check = false;
    public GameObject Pobj;

    public Sprite[] num;        // 숫자 표시
    public SpriteRenderer[] spNum;  //십의자리, 일의자리

    int time;
    public int obsSize;

    public float delay = 1;
    void Start()
    {
        cntText.GetComponent<MeshRenderer>().sortingOrder = 6;
        TimeSet(touchCnt);
        StartCoroutine(DestroyCount());
    }


    void OnMouseDown()
    {
    }

    void OnMouseUp()
    {
        delay = 1;
        touchCnt--;
        TimeSet(touchCnt);
        mpSlimeAnimator.SetTrigger("SlimeTouch");
        SoundController.Sound.Obs_Cloud_Touch();
        // check keeps the destroy trigger and bonus from firing again if taps arrive before the
        // object is gone.
        if (!check && touchCnt <= 0)
        {
            check = true;
            touchCnt = 0;
            mpSlimeAnimator.SetTrigger("Destroy");
            SoundController.Sound.Obs_Cloud_Destroy();
            GameController.action.AddBonusPower();
        }
    }

    void Update()
    {
        if (delay > 0)
            delay -= Time.deltaTime;
    }

    IEnumerator DestroyCount()
    {
        while (touchCnt > 0)
        {
            // delay stays above zero for one second after each tap, so timed ticks are skipped
            // while the player keeps tapping.
            if (delay <= 0)
            {
                touchCnt--;
                TimeSet(touchCnt);
                if (touchCnt <= 0)
                {
                    Destroy(Pobj);
                }
            }
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    public void OstacleDestroy()
    {
        Destroy(Pobj);
    }

    void TimeSet(int time)
    {
        int num10 = 0;
        int num1 = 0;

        // Splits the count into tens and ones, e.g. 37 shows num[3] then num[7], so time must stay
        // in 0 to 99 for a ten-sprite array.
        num10 = time / 10;
        num1 = time % 10;

        spNum[0].sprite = num[num10];
        spNum[1].sprite = num[num1];
    }

}
