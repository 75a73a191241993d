/*
 * On start, checks whether a web request to a fixed address succeeds. If it does, it adds a
 * VideoPlayer and an AudioSource to this object at runtime, switches off the sound and music
 * controllers, routes the video's first audio track to the new source and plays a streamed video.
 * A failed check only logs a message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class testvideo : MonoBehaviour
{
    public VideoPlayer mpVideoPlayer;
    public AudioSource mpAudioSource;
    public VideoPlayer endingVideo;
    int lv;

    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine(CheckInternetState());
    }

    void DestroyVideo()
    {
        GameController.action.ReturnSound();
        transform.position = new Vector3(16.0f, -0.207f, -17.87f);
    }
    public void SetVideo3()
    {
        JewelSpawner.spawn.mpGrib.SetActive(false);
        // The components are added on each call, so this object gains another player and source
        // every time.
        mpVideoPlayer = gameObject.AddComponent<VideoPlayer>();
        mpVideoPlayer.url = "http://media.example/ending300.mp4";
        // Reads a MeshRenderer from this object, so one must already be attached. Sorting order 10
        // draws the video over lower orders.
        mpVideoPlayer.GetComponent<MeshRenderer>().sortingOrder = 10;
        mpAudioSource = gameObject.AddComponent<AudioSource>();
        SoundController.Sound.SoundOFF();
        MusicController.Music.MusicOFF();
        mpVideoPlayer.controlledAudioTrackCount = 1;
        mpVideoPlayer.skipOnDrop = true;
        mpVideoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        mpVideoPlayer.EnableAudioTrack(0, true);
        mpVideoPlayer.SetTargetAudioSource(0, mpAudioSource);
        // The audio is muted only when the "MUSIC" pref equals 1. A missing key reads as 0, so the
        // audio plays.
        if (PlayerPrefs.GetInt("MUSIC") != 1)
        {
            mpAudioSource.mute = false;
        }
        else
        {
            mpAudioSource.mute = true;
        }
        mpVideoPlayer.Play();
    }

    IEnumerator CheckInternetState()
    {
        //인터넷 연결 되는지 확인
        WWW www = new WWW("http://google.com");

        yield return www;
        // Any request error just logs the reconnect message, and no video is set up.
        if (www.error != null)
        {
            Debug.Log("인터넷 연결을 확인 후 재접속 해주세요");
        }
        else
        {
            SetVideo3();
        }
    }
}
