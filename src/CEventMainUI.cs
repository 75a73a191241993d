/*
 * Holds the event screen with its main and special coupon panels. Create links both child panels
 * back here, creates them and then hides the owning mold; SetCouPonPanel refreshes the main panel
 * and shows the special one only while the special coupon event is on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CEventMainUI : MonoBehaviour
{
    public CEventMainUIMold mpEventMainUIMold;

    public CMainCouPonPanel mpMainCouPonPanel;
    public CSpecialCouPonPanel mpSpecialCouPonPanel;

    public CEventSubmitPanel mpEventSubmitPanel;
    public CEventResultPanel mpEventResultPanel;

    public Text mpCouponCount;


    public void Create()
    {
        mpMainCouPonPanel = GetComponentInChildren<CMainCouPonPanel>();
        mpSpecialCouPonPanel = GetComponentInChildren<CSpecialCouPonPanel>();

        mpSpecialCouPonPanel.SetEventMainUI(this);
        mpMainCouPonPanel.SetEventMainUI(this);

        mpMainCouPonPanel.Create();
        mpSpecialCouPonPanel.Create();

        mpEventMainUIMold.Close();      //기존 이벤트창 죽이기
    }

    public void SetEventMainUIMold(CEventMainUIMold tpEventMainUIMold)
    {
        mpEventMainUIMold = tpEventMainUIMold;
    }

    public void Open()
    {
        // The coupon count is read from login info on every open, so it shows the value stored at
        // that moment.
        mpCouponCount.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon + " 개";
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetCouPonPanel()
    {
        mpMainCouPonPanel.SetEventInfo();

        // Any value other than 1 hides the special panel without refreshing it.
        if (CGamePlayerMgr.GetInst().mEventDataAns.result.isSpecialCouponEvent != 1)
        {
            mpSpecialCouPonPanel.Close();
        }
        else
        {
            mpSpecialCouPonPanel.Open();
            mpSpecialCouPonPanel.SetEventInfo();
        }
    }
}
