using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Video banner of the roulette screen, the counterpart of CAdvertisingMold: it fetches the video
/// list (notice.list.video) and offers the first video not yet rewarded on the banner button.
/// It registers itself with its CWarning so the warning's Play button can start that video.
/// </summary>
public class EwAdsBannerManager : MonoBehaviour
{
    public CMiniGame mpMiniGame;
    public CAdvertisingView mpAdvertisingView;
    public CWarning mpWarning;

    public Image mpBannerImg;
    public GameObject mpNoContent;

    List<NoticeListVideoAns.NoticeList> mpNoticeListList;
    NoticeListVideoAns.NoticeList mNoticeList;

    /// <summary>
    /// Also runs after a video reward (CAdvertisingView, CMiniGame), so the banner moves on to the
    /// next video. mIsGameIng still set by the video that just ended is cleared through AdOpen,
    /// which refreshes the wheel and validates the round.
    /// </summary>
    public void Create()
    {
        mpWarning.SetEwAdsBannerManager(this);
        mNoticeList = null;
        if (mpMiniGame.mIsGameIng)
        {
            mpMiniGame.AdOpen();
        }
        OnNoticeListVideoReq();
    }

    public void OnNoticeListVideoReq()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        NoticeListVideoReq NoticeListVideoReq = new NoticeListVideoReq();
        NoticeListVideoReq.method = "notice.list.video";
        NoticeListVideoReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        NoticeListVideoReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        NoticeListVideoReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string _stringToEncode = string.Empty;
        _stringToEncode = JsonUtility.ToJson(NoticeListVideoReq);
        headers.Add("data", _stringToEncode);

        if (UnityEngine.Application.version == "9.02")
        {
            headers.Add("version", UnityEngine.Application.version);
        }
        CGameClient.GetInst().post(url, headers, this, OnNoticeListVideoAns);
    }

    public void OnNoticeListVideoAns(string tJsonString)
    {
        NoticeListVideoAns NoticeListVideoAns = JsonUtility.FromJson<NoticeListVideoAns>(tJsonString);

        if (NoticeListVideoAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = NoticeListVideoAns.auth;
            mpNoticeListList = new List<NoticeListVideoAns.NoticeList>(NoticeListVideoAns.result.noticeList);

            // 아직 보상받지 않은 첫 영상
            for (int i = 0; i < mpNoticeListList.Count; i++)
            {
                if (mpNoticeListList[i].isVideoReward != 1)
                {
                    mNoticeList = mpNoticeListList[i];
                    break;
                }
            }

            if (mNoticeList != null)
            {
                mpNoContent.SetActive(false);
                mpBannerImg.gameObject.SetActive(true);
                CGameClient.GetInst().Img(mNoticeList.imgUrlVideo, this, mpBannerImg);
            }
            else
            {
                mpNoContent.SetActive(true);
                mpBannerImg.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log(NoticeListVideoAns.reason);
            CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            if (!tErrorMsgMold.commonErrorMsg(NoticeListVideoAns.reason, NoticeListVideoAns.result.title, NoticeListVideoAns.result.msg))
            {
                tErrorMsgMold.Destroy();
            }
        }
    }

    /// <summary>
    /// Same rule as CAdvertisingBtn: on LAN or Wi-Fi the video starts at once, otherwise the
    /// warning asks first and its Play button comes back through mpMiniGame/mpAdvertisingView.
    /// </summary>
    public void OnClickBtn_Banner()
    {
        if (mNoticeList == null)
        {
            CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tErrorMsgMold.SetErrorMsg("시청 가능한 광고를 모두 시청하셨습니다.");
            return;
        }
        if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            mpMiniGame.mIsGameIng = true;
            mpAdvertisingView.Open();
            mpAdvertisingView.DownVideo(mNoticeList);
        }
        else
        {
            mpWarning.SetRouletteInfo(mNoticeList);
            mpWarning.Open();
        }
    }
}
