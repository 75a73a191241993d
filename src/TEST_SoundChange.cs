/*
 * Reads a track number typed into an input field and plays that clip from the shared music
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class TEST_SoundChange : MonoBehaviour
{
    public int num;

    public InputField input;


    public void ChangeBGM(int num)
    {
        int t = 0;
        string s = input.text;
        
        t = int.Parse(s);


        // Numbers above 3 fall back to clip 0, so typing 7 plays clip 0.
        if (t > 3)
        {
            t = 0;
        }


        MusicController.Music.audiosource.clip = MusicController.Music.newBGMs[t];
        MusicController.Music.audiosource.Play();
    }
}
