/*
 * Plays the ending video after a connectivity check. Start removes the EffectCamera object, starts
 * CheckInternetState and schedules DestroyVideo for 14.5 seconds later. If the check fails, an
 * error message is shown and this object is deactivated. If it succeeds, SetVideo3 builds and
 * starts the player at runtime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Video;
using ManagerSpace;

public class EndingVideoManager : MonoBehaviour
{
    public VideoPlayer mpVideoPlayer;
    public AudioSource mpAudioSource;
    public VideoPlayer endingVideo;

    int lv = 0;

    void Start()
    {
        // GameObject.Find looks the object up by name each time the scene starts; if no object
        // with that name exists it returns null.
        Destroy(GameObject.Find("EffectCamera"));

        lv = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;

        StartCoroutine(CheckInternetState());

        // The fixed 14.5-second delay is counted from Start, not from when playback begins.
        Invoke("DestroyVideo", 14.5f);
    }

    void DestroyVideo()
    {
        // Calls the controller's ReturnSound, then moves and destroys this object.
        GameController.action.ReturnSound();
        transform.position = new Vector3(16, -0.207f, -17.87f);

        Destroy(gameObject);
    }

    public void SetVideo3()
    {
        JewelSpawner.spawn.mpGrib.SetActive(false);
        // The VideoPlayer and AudioSource are added at runtime, so this object must already carry
        // a MeshRenderer for the sorting order set below.
        mpVideoPlayer = gameObject.AddComponent<VideoPlayer>();
        mpVideoPlayer.url = "http://media.example/ending500.mp4";
        mpVideoPlayer.GetComponent<MeshRenderer>().sortingOrder = 10;
        mpAudioSource = gameObject.AddComponent<AudioSource>();

        // Sound effects and music are switched off before playback.
        SoundController.Sound.SoundOFF();
        MusicController.Music.MusicOFF();

        // Routes audio track 0 of the video into the new AudioSource, so the MUSIC preference can
        // mute it: a value of 1 mutes, any other value plays.
        mpVideoPlayer.controlledAudioTrackCount = 1;
        mpVideoPlayer.skipOnDrop = true;
        mpVideoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        mpVideoPlayer.EnableAudioTrack(0, true);
        mpVideoPlayer.SetTargetAudioSource(0, mpAudioSource);
        if (PlayerPrefs.GetInt("MUSIC") != 1)
            mpAudioSource.mute = false;
        else
            mpAudioSource.mute = true;

        mpVideoPlayer.Play();
    }

    IEnumerator CheckInternetState()
    {
        // The request's result only decides which branch runs; the response body is not read.
        WWW www = new WWW("http://google.com");

        yield return www;

        // A non-null error means the request failed.
        if (www.error != null)
        {
            CErrorMsgMold mpErrorMsg = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            mpErrorMsg.SetErrorMsg("인터넷 연결이 원활하지 않습니다.");
            gameObject.SetActive(false);
        }
        else
        {
            SetVideo3();
        }
    }
}
