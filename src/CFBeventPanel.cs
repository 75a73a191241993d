/*
 * Shows a count and a row of segmented bars, each covering five counts, and turns on the first
 * marker plus one more for each completed bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFBeventPanel : CMold
{
    public GameObject[] mpCnt;
    // 비어있는 슬라이더 사진이 들어있다.
    public GameObject[] mpBar2;
    public Text mpFbCnt;
    public int mBarCnt;

    public void SetFbEvent(int tCnt)
    {
        mBarCnt = mpBar2.Length;
        mpFbCnt.text = tCnt.ToString();

        mpCnt[0].gameObject.SetActive(true);

        // Example with three bars and a count of 12: bars 0 and 1 fill and markers 1 and 2 turn
        // on, while bar 2 gets (12−10)/5 = 0.4. mpCnt needs one more element than mpBar2.
        for (int i = 0; i < mBarCnt; i++)
        {
            if ((i + 1) * 5 <= tCnt)
            {
                mpCnt[i+1].gameObject.SetActive(true);
                mpBar2[i].GetComponent<Image>().fillAmount = 1;
            }
            else
            {
                mpBar2[i].GetComponent<Image>().fillAmount = (tCnt - 5 * i) / 5.0f;
            }
        }
    }
}
