/*
 * Holds a notice entry. When Play is clicked, it flags the mini game as running, opens the
 * advertising view, hands the entry to DownVideo and closes itself. SetEwAdsBannerManager and
 * SetRouletteInfo must run before Play.
 */
using UnityEngine;

public class CWarning : CMold {

    NoticeListVideoAns.NoticeList mNoticeList;

    CAdvertisingMold mpAdvertisingMold;
    EwAdsBannerManager ewAdsBannerManager;

    public void SetAdvertisingMold(CAdvertisingMold tpAdvertisingMold)
    {
        mpAdvertisingMold = tpAdvertisingMold;
    }

    public void SetEwAdsBannerManager(EwAdsBannerManager tpEwAdsBannerManager)
    {
        ewAdsBannerManager = tpEwAdsBannerManager;
    }

    public void OnClickBtn_Play()
    {
        ewAdsBannerManager.mpMiniGame.mIsGameIng = true;
        ewAdsBannerManager.mpAdvertisingView.Open();
        ewAdsBannerManager.mpAdvertisingView.DownVideo(mNoticeList);
        Close();
    }

    public void SetRouletteInfo(NoticeListVideoAns.NoticeList tNoticeList)
    {
        mNoticeList = tNoticeList;
    }
}
