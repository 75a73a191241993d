/*
 * Plays one ad video and claims its coupon reward. DownVideo reuses the file in the temporary
 * cache folder while its stored regTime still matches, and downloads it otherwise. SetVideo then
 * mutes game audio and wires the VideoPlayer to an AudioSource, PlayVideo prepares the player, and
 * playback starts from the prepareCompleted callback. A half-second loop counts down on the mold's
 * close button and enables it once videoEndTime is reached; OnEventVideoRewardReq then restores
 * audio and asks the server for the reward, whose answer updates the coupon count or, on failure,
 * rebuilds the ad list.
 */
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Video;

public class CAdvertisingView : MonoBehaviour
{
    public CAdvertisingMold mpAdvertisingMold;

    public VideoPlayer mpVideoPlayer;
    public AudioSource mpAudioSource;
    public Text mpLoadingText;
    private NoticeListVideoAns.NoticeList mNoticeList;

    public GameObject mpLight;
    public RawImage mpRawImage;

    public GameObject mpLodingPanel;

    public readonly float mTimeOutSec = 30f;

    private void Start()
    {
        // Keeps the player and its coroutines running while the app loses focus.
        Application.runInBackground = true;
    }

    public void Open()
    {
        gameObject.SetActive(true);
        mpLight.SetActive(false);
    }

    public void Close()
    {
        // The close button is hidden even when this view is already inactive.
        mpAdvertisingMold.mpViewCloseBtn.SetActive(false);
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
      
    }

    public void DownVideo(NoticeListVideoAns.NoticeList tNoticeList)
    {
           
        mNoticeList = tNoticeList;
        // The PlayerPrefs key is the notice id and its value is the regTime of the last download;
        // a changed regTime forces a fresh download even if the file exists.
        if (PlayerPrefs.GetString(mNoticeList.id.ToString()) != mNoticeList.regTime)
        {
            StartCoroutine(HttpVideo());
        }
        else
        {
            // Uses the same path that HttpVideo writes and SetVideo plays; for example, notice 12
            // maps to temporaryCachePath/12.mp4.
            string fpath = Application.temporaryCachePath + "/" + mNoticeList.id + ".mp4";
            if (File.Exists(fpath))
                SetVideo();
            else
                StartCoroutine(HttpVideo());
        }
            
    }
    private IEnumerator HttpVideo()
    {
        mpLodingPanel.SetActive(true);
        mpLoadingText.gameObject.SetActive(true);

        UnityWebRequest www = new UnityWebRequest(mNoticeList.videoUrl);
        www.downloadHandler = new DownloadHandlerBuffer();
        yield return www.Send();

        // Only a completed request with no error and a 2xx status is written to disk, recorded and
        // played.
        if (www.isDone && string.IsNullOrEmpty(www.error) && www.responseCode >= 200 && www.responseCode < 300)
        {
            byte[] results = www.downloadHandler.data;
            File.WriteAllBytes(Application.temporaryCachePath + "/" + mNoticeList.id + ".mp4", results);
            // Recording regTime after the file is written lets DownVideo take the cached path next
            // time.
            PlayerPrefs.SetString(mNoticeList.id.ToString(), mNoticeList.regTime);
            SetVideo();
        }
    }


    public void SetVideo()
    {
        mpLoadingText.gameObject.SetActive(false);
        mpLodingPanel.gameObject.SetActive(false);

        // Components are added only when none is assigned in the inspector.
        if (mpVideoPlayer == null)
        {
            mpVideoPlayer = gameObject.AddComponent<VideoPlayer>();
        }
        if (mpAudioSource == null)
        {
            mpAudioSource = gameObject.AddComponent<AudioSource>();
        }

        // Game sound and music are switched off for the video; OnEventVideoRewardReq turns them
        // back on according to the saved settings.
        SoundController.Sound.SoundOFF();
        MusicController.Music.MusicOFF();


        gameObject.SetActive(true);

        mpVideoPlayer.playOnAwake = false;
        // Playback is held off here; it starts only in VideoPlay after prepareCompleted fires.
        mpVideoPlayer.Pause();

        mpAudioSource.playOnAwake = false;
        mpAudioSource.Pause();

        // Plays the cached file by path and routes its first audio track to mpAudioSource, so that
        // source's Play drives the sound.
        mpVideoPlayer.source = VideoSource.Url;
        mpVideoPlayer.url = Application.temporaryCachePath + "/" + mNoticeList.id + ".mp4";
        mpVideoPlayer.controlledAudioTrackCount = 1;
        mpVideoPlayer.skipOnDrop = true;
        mpVideoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        mpVideoPlayer.EnableAudioTrack(0, true);
        mpVideoPlayer.SetTargetAudioSource(0, mpAudioSource);

        PlayVideo();
    }

    public void PlayVideo()
    {
        // The close button stays unusable until VideoTimeChk sees that videoEndTime has been
        // reached.
        mpAdvertisingMold.mpViewCloseBtn.GetComponent<Button>().enabled = false;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tErrorMsgMold.SetErrorMsg("인터넷 연결상태를 확인해주세요.");
            Close();
        }

        else
        {
            // Playback begins only after preparation finishes, through Prepared.
            mpVideoPlayer.prepareCompleted += Prepared;
            mpVideoPlayer.Prepare();
        }
    }

    private void Prepared(VideoPlayer vPlayer)
    {
        StartCoroutine(VideoPlay());
    }

    private IEnumerator VideoPlay()
    {


        mpRawImage.texture = mpVideoPlayer.texture;
        mpVideoPlayer.Play();
        mpAudioSource.Play();
        mpRawImage.color = new Vector4(255, 255, 255, 255);
        mpLight.SetActive(true);

        mpAdvertisingMold.mpViewCloseBtn.SetActive(true);
        // Sets the first countdown in whole seconds: with videoEndTime 30 and a playback time of
        // 4.3, the button shows 25.
        mpAdvertisingMold.mpViewCloseBtn.GetComponentInChildren<Text>().text = ((int)(mNoticeList.videoEndTime - mpVideoPlayer.time)).ToString();

        StartCoroutine(VideoTimeChk());
        yield return null;
    }

    /// <summary>
    /// Polls every half second for as long as the coroutine lives; Unity stops it when this
    /// GameObject is deactivated, as Close does.
    /// </summary>
    private IEnumerator VideoTimeChk()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.5f);
            // Once the playback time reaches videoEndTime, the button is enabled and shows the
            // confirm label; before that it shows the truncated seconds left.
            if (mNoticeList.videoEndTime <= mpVideoPlayer.time)
            {
                mpAdvertisingMold.mpViewCloseBtn.GetComponent<Button>().enabled = true;
                mpAdvertisingMold.mpViewCloseBtn.GetComponentInChildren<Text>().text = "확 인";
            }
            else
            {
                mpAdvertisingMold.mpViewCloseBtn.GetComponentInChildren<Text>().text = ((int)(mNoticeList.videoEndTime - mpVideoPlayer.time)).ToString();
            }
               
        }
    }

    public void OnEventVideoRewardReq()
    {
        System.GC.Collect();
        // A stored MUSIC value of 1 keeps music off; any other value, including the default 0 for
        // a missing key, turns it back on. SOUND below works the same way.
        if (PlayerPrefs.GetInt("MUSIC") != 1)
        {
            MusicController.Music.MusicON();
        }
        else
        {
            MusicController.Music.MusicOFF();
        }

        if (PlayerPrefs.GetInt("SOUND") != 1)
        {
            SoundController.Sound.SoundON();
        }
        else
        {
            SoundController.Sound.SoundOFF();
        }

        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        EventVideoRewardReq EventVideoRewardReq = new EventVideoRewardReq();
        EventVideoRewardReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        EventVideoRewardReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        EventVideoRewardReq.method = "event.video.reward";
        EventVideoRewardReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        // The reward is claimed for the notice's eventIdSpecial, not its id.
        EventVideoRewardReq.eventId = mNoticeList.eventIdSpecial;

        string _stringToEncode = string.Empty;
        _stringToEncode = JsonUtility.ToJson(EventVideoRewardReq);
        headers.Add("data", _stringToEncode);
        if (UnityEngine.Application.version == "9.02")
        {
            headers.Add("version", UnityEngine.Application.version);
        }
        CGameClient.GetInst().post(url, headers, this, OnEventVideoRewardAns);
    }

    public void OnEventVideoRewardAns(string tJsonString)
    {
        EventVideoRewardAns EventVideoRewardAns = JsonUtility.FromJson<EventVideoRewardAns>(tJsonString);

        // Both viewResult cases apply the same refreshed auth and coupon count and close the view;
        // 0 reports the coupon as granted, and any other value reports that the grant limit was
        // exceeded.
        if (EventVideoRewardAns.status == "ok")
        {
            Debug.Log(EventVideoRewardAns.result.viewResult);
            if (EventVideoRewardAns.result.viewResult == 0)
            {
                mpAdvertisingMold.mpMiniGame.adsBannerManager.Create();

                CGamePlayerMgr.GetInst().mLoginAns.auth = EventVideoRewardAns.auth;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = EventVideoRewardAns.result.info.mainCoupon;

                // The coupon count is written to both the main screen label and the mini game
                // label.
                MainManager.main.mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();

                mpAdvertisingMold.mpMiniGame.mpCouponText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString(); //보유 쿠폰갯수
                mpRawImage.texture = null;
                Close();
                SA.Analytics.Google.Manager.Client.SendEventHit("Roulette", "Action", "Ad View", 1, false);
                CErrorMsgMold tCErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                tCErrorMsgMold.SetErrorMsg("쿠폰이 지급되었습니다.");
            }
            else
            {
                mpAdvertisingMold.mpMiniGame.adsBannerManager.Create();

                CGamePlayerMgr.GetInst().mLoginAns.auth = EventVideoRewardAns.auth;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = EventVideoRewardAns.result.info.mainCoupon;

                MainManager.main.mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();

                mpAdvertisingMold.mpMiniGame.mpCouponText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString(); //보유 쿠폰갯수
                mpRawImage.texture = null;
                Close();

                SA.Analytics.Google.Manager.Client.SendEventHit("Roulette", "Action", "Ad View", 1, false);
                CErrorMsgMold tCErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                tCErrorMsgMold.SetErrorMsg("쿠폰 지급 횟수가 초과되었습니다.");
            }

        }

        else
        {
            // On failure the view closes and the mold rebuilds the ad list before the error popup
            // is shown.
            Close();
            mpAdvertisingMold.Reward_AutoStart();
            CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tErrorMsgMold.SetAdvertisingErrorMsg(EventVideoRewardAns.reason, EventVideoRewardAns.result);
        }
    }

    /// <summary>
    /// Updates a loading percentage while a WWW request runs, and gives up when progress has not
    /// changed for tTimeout seconds; the timer restarts on every progress change.
    /// </summary>
    public IEnumerator CheckTimeOut(WWW twww, float tTimeout)
    {
        float requestTime = Time.time;
        float tprogress = twww.progress;

        // A request that finished with an error also stays in this loop until the timeout branch
        // ends it.
        while (!twww.isDone || twww.error != null)
        {
         
            // For example, a progress of 0.42 shows as 42%.
            mpLoadingText.text = "로딩중 입니다... " + (int)(twww.progress * 100) + "%";
            if (tprogress != twww.progress)
            {
                tprogress = twww.progress;
                requestTime = Time.time;
            }

            if (Time.time - requestTime < tTimeout)
                yield return null;
            else
            {
                CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                tErrorMsgMold.SetErrorMsg("인터넷 연결상태를 확인해주세요.");
                Close();
                break;
            }
                
        }
        yield return null;
    }
}
