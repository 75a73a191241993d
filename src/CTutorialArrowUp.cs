/*
 * Bobs the object up and down between local y 0 and 30 for as long as the coroutine runs, once
 * Open starts it. mTimer grows by deltaTime/0.5, so each leg takes about half a second. mIsChk
 * tells which leg is running and flips when the Lerp reaches its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CTutorialArrowUp : MonoBehaviour {

    static readonly Vector3 END_POINT = new Vector3(0f, 30f, 0f);
    static readonly float T = 0.5F;


    Vector3 mPos = new Vector3(0f, 0f, 0f);
    float mTimer;
    bool mIsChk;

    public void Open()
    {
        mPos = new Vector3(0f, 0f, 0f);
        mTimer = 0f;
        Debug.Log("시작");
        StartCoroutine(StartEvent());
    }

    IEnumerator StartEvent()
    {
        while (true)
        {
            if(!mIsChk)
            {
                mTimer += Time.deltaTime / T;
                transform.localPosition = Vector3.Lerp(mPos, END_POINT, mTimer);

                // Lerp clamps its parameter at 1, so y reaches exactly 30 and this test fires.
                if(transform.localPosition.y >= 30.0f)
                {
                    mIsChk = true;
                    mTimer = 0f;
                }
            }
            else
            {
                mTimer += Time.deltaTime / T;
                transform.localPosition = Vector3.Lerp(END_POINT, mPos, mTimer);

                if (transform.localPosition.y <= 0.0f)
                {
                    mIsChk = false;
                    mTimer = 0f;
                }
            }
           
            yield return null;
        }
    }
}
