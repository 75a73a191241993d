/*
 * Shows a coupon count; Create must find the Text before CountRefresh. Type 0 shows mainCoupon,
 * and type 1 or any other value leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCouponCount : MonoBehaviour {
    public Text mpCouponCountText;
    private int mCouponType;

    public void Create()
    {
        mpCouponCountText = GetComponentInChildren<Text>();
    }

    public void SetCouponType(int tType)
    {
        mCouponType = tType;
    }

    public void CountRefresh()
    {
        switch(mCouponType)
        {
            case 0:
                {
                    mpCouponCountText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
                }
                break;
            case 1:
                break;
        }
    }
}
