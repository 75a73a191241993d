/*
 * A small map button that moves the map selection view to its own stage. On click it records the
 * map's position, activates the target stage, closes the move controller and disables the small
 * map. A per-frame coroutine then slides the map to x = stage index × -720; on arrival it
 * deactivates the old stage, updates the current stage and turns input back on. SetSmallMap and
 * SetStageIndex must be called before a click.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CsmallmapBody : MonoBehaviour
{

    public Vector3 mPos = new Vector3(0, 0, 0);
    public CSmallMapAttribue mpChallenge;
    public CSmallMapAttribue mpLock;

    private int mStageIndex;
    public CSmallMap mpSmallMap;

    /// <summary>
    /// Interpolation factor that rises from 0 to 1 over half a second.
    /// </summary>
    private float mTimer;
    private Coroutine co_StartSmallMapEvent;

    public void EnabledFalse()
    {
        gameObject.GetComponent<Button>().enabled = false;
    }

    public void EnabledTrue()
    {
        gameObject.GetComponent<Button>().enabled = true;
    }

    public void SetSmallMap(CSmallMap tpSmallMap)
    {
        mpSmallMap = tpSmallMap;
    }

    public void SetStageIndex(int tStageIndex)
    {
        mStageIndex = tStageIndex;
    }

    public void OnClickBtn_smallmapBody()
    {
        SoundController.Sound.WorldMapMoving();

        mPos = mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
        mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapMoveMold.StageActive(mpSmallMap.mpSmallMapMold.mpMapSelectScene.mStage, mStageIndex);

        mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapMoveMold.Close();
        mpSmallMap.mpSmallMapMold.EnabledFalse();
        co_StartSmallMapEvent = StartCoroutine(StartSmallMapEvent());
    }
    private IEnumerator StartSmallMapEvent()
    {
        while (true)
        {
            yield return null;
            // Vector3.Lerp clamps t to 1 and then returns the target exactly, so this check passes
            // once mTimer reaches 1. For stage 2 the target is (-1440, 0, 0).
            if (mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition == new Vector3(mStageIndex * -720, 0, 0))
            {
                mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapMoveMold.StageActiveFalse(mStageIndex, mpSmallMap.mpSmallMapMold.mpMapSelectScene.mStage);
                // The old stage is deactivated with the previous mStage before mStage is set to
                // this index.
                mpSmallMap.mpSmallMapMold.mpMapSelectScene.mStage = mStageIndex;
                mPos = mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition;
                // Reset so the next click starts its slide from 0.
                mTimer = 0;
                StopCoroutine(co_StartSmallMapEvent);
                mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapMoveMold.Open();
                mpSmallMap.mpSmallMapMold.EnabledTrue();
                yield break;
            }
            else
            {
                // Dividing by 0.5 makes the factor reach 1 after half a second of scaled time.
                mTimer += Time.deltaTime / 0.5f;
                mpSmallMap.mpSmallMapMold.mpMapSelectScene.mpMapSelectMold.mpMapSelect.transform.localPosition = Vector3.Lerp(mPos, new Vector3(mStageIndex * -720, 0, 0), mTimer);
            }
        }
    }
}
