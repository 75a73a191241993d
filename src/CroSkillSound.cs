/*
 * On start, plays croAimsound through the attached AudioSource unless the SOUND preference is 1.
 * An unset preference reads as 0, so the sound plays.
 */
using UnityEngine;

public class CroSkillSound : MonoBehaviour {

	public AudioClip croAimsound;


	void Start () {

		if(PlayerPrefs.GetInt("SOUND") != 1){
			gameObject.GetComponent<AudioSource>().clip = croAimsound;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
}
