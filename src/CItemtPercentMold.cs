/*
 * Builds a horizontal strip of percent items from the roulette entries of type "winner", then
 * drifts it back and forth until it is touched. Create destroys any earlier items and instantiates
 * one prefab per winner under mpContent. It then sizes and recenters the content and calls
 * SetAutoMoving, which sets the bounds and enables motion. Update moves the content right until
 * its anchored x reaches rightSide, then left until it drops below leftSide. Pressing or dragging
 * stops the motion, and releasing restarts it half a second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class CItemtPercentMold : MonoBehaviour {
    public CMiniGame            mpMiniGame;
    public GameObject           mpContent;
    public List<CItemPercent>   mItemPercentList;
    private float               leftSide;
    private float               rightSide;
    private float               width;
    /// <summary>
    /// Motion flag, set by SetAutoMoving and InvokeTouchUp and cleared while the content is pressed
    /// or dragged.
    /// </summary>
    private bool                noTouchCheck = false;
    private RectTransform       contentRect;
    private Transform           contentTransform;
    public float                speedRight = 0.5f;
    public float                speedLeft  = -0.5f;
    private bool                moveCheckRight  = true;

    public void Open(){
        gameObject.SetActive (true);
    }
    public void Close(){
        gameObject.SetActive (false);
    }
    public void Create(EventInfoGetAns tEventInfoGetAns) {
        contentRect         = mpContent.GetComponent<RectTransform>();
        contentTransform    = mpContent.transform;

        // 루렛  
		if(mItemPercentList==null){
            mItemPercentList = new List<CItemPercent>();
        }
        else{
            for(int i=0; i<mItemPercentList.Count; i++){
                mItemPercentList[i].Destroy();
            }
            mItemPercentList.Clear();
        }

        int Num = 0;
        for(int i1 =0; i1 < tEventInfoGetAns.result.rouletteList.Length; i1++) {
            if (tEventInfoGetAns.result.rouletteList [i1].type == "winner") {
                Num++;
                CItemPercent tpItemPercent = Instantiate<CItemPercent>(CGamePFDataMgr.GetInst().PFItemPercent);
                // SetParent keeps the world position by default, so the local position is reset to
                // zero right after.
                tpItemPercent.transform.SetParent(mpContent.transform);
                tpItemPercent.transform.localPosition = new Vector3 (0, 0, 0);
                tpItemPercent.SetItemPercent (tEventInfoGetAns.result.rouletteList [i1], tEventInfoGetAns.result.winnerRateSum);
                mItemPercentList.Add(tpItemPercent);
            }
        }

        // Each winner adds 208 to the width, so 5 winners give a size of 1040 by 195.
        contentRect.sizeDelta = new Vector2(208 * Num, 195);
        contentRect.transform.localPosition = new Vector2(0,0);
        contentRect.anchoredPosition = new Vector2(0,0);
        // Must come after the sizeDelta change, because SetAutoMoving reads the content width.
        SetAutoMoving ();
    }
    public void Destroy(){
        Destroy(gameObject);
    }

    private void SetAutoMoving() {
        width = contentRect.rect.width;
        // Each bound is a quarter of the width from the center, so a width of 1040 gives -260 to
        // 260.
        float rightSideValue = width *0.5f*0.5f;
        leftSide  = -1f * rightSideValue;
        rightSide = rightSideValue;
        noTouchCheck = true;
    }

    // Update is called once per frame
    void Update () {
        float contentPositionValue = 0;
        if (noTouchCheck == true) {
            contentPositionValue = contentRect.anchoredPosition.x;
            if (moveCheckRight == true) {
                // The bound is checked before moving, so the content can pass it by one frame's
                // step before it turns.
                if (contentPositionValue < rightSide) {
                    contentTransform.Translate (speedRight * Time.deltaTime, 0, 0);
                } else {
                    moveCheckRight = false;
                }
            } else {
                // Uses >=, so the direction flips only once the position is strictly below
                // leftSide.
                if (contentPositionValue >= leftSide) {
                    contentTransform.Translate (speedLeft * Time.deltaTime, 0, 0);
                } else {
                    moveCheckRight = true; // 다시 오른쪽으로 이동하기 위해 true로 변환
                }
            }
        }
    }
    void OnMouseDown(){
        // Cancelling a pending resume stops a quick release and press from restarting the motion
        // under the finger.
        CancelInvoke("InvokeTouchUp");
        noTouchCheck = false;        
    }
    void OnMouseDrag(){
        CancelInvoke("InvokeTouchUp");
        noTouchCheck = false;
    }
    void OnMouseUp(){
        Invoke("InvokeTouchUp", 0.5f);
    }

    private void InvokeTouchUp(){
        noTouchCheck = true;
    }
}
