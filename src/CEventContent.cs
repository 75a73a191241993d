/*
 * Shows one event banner from a notice list entry and handles its click, either in an in-app event
 * popup or by opening the link outside the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEventContent : MonoBehaviour {

    public Image mpEventImg;
    public string mUrl;
    public int id;
    public int sort;

    private int mIsEventPopup;

    public void SetEventContent(NoticeLlistAns.NoticeList tpNoticeList)
    {
        CGameClient.GetInst().eqImg(tpNoticeList.imgUrl, this, mpEventImg, tpNoticeList.id, tpNoticeList.regTime.ToString(),1);
        id = tpNoticeList.id;
        mUrl = tpNoticeList.link;
        sort = tpNoticeList.sort;
        mIsEventPopup = tpNoticeList.isEventPopup;

    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Destroy()
    {
        mpEventImg = null;
        // Resolves to Object.Destroy because the argument list differs from this method's own.
        Destroy(gameObject);
    }


    public void Create()
    {
    }

    public void OnClickBtn_Link()
    {
        // An isEventPopup value of 1 opens the in-app popup with this notice id and link; any
        // other value opens the link outside the app.
        if(mIsEventPopup == 1)
        {
            MainManager.main.mpEventPopUpMold.Open();
            MainManager.main.mpEventPopUpMold.NotiNoticeIndexClick(id, mUrl);
        }
        else
        {
            Application.OpenURL(mUrl);
        }
       
    }
}
