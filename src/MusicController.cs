using UnityEngine;
/// <summary>
/// Single persistent background music player, the twin of SoundController: one looping
/// AudioSource whose clip the BG_* switches change. PlayerPrefs "MUSIC" (1 = off) is read by the
/// callers, which then call MusicON or MusicOFF.
/// </summary>
public class MusicController : MonoBehaviour {

	/// <summary>
	/// Points at the first instance that ran Awake; callers reach the player only through this
	/// field.
	/// </summary>
	public static MusicController Music;
	public AudioSource audiosource;

	// 배경음악
	public AudioClip menuBGM;
	public AudioClip escapeBGM;		// 미션 0 : 탈출 게이지
	public AudioClip obstacleBGM;	// 미션 1 : 방해물
	public AudioClip eggBGM;		// 미션 2 : 알 구출
	public AudioClip blocksBGM;		// 미션 3 : 블록 모으기
	public AudioClip bossBGM;		// 보스
	public AudioClip battleBGM;		// 대전
	/// <summary>
	/// Alternative tracks picked by TEST_SoundChange (indexes 0 to 3).
	/// </summary>
	public AudioClip[] newBGMs;

	/// <summary>
	/// The first instance survives scene loads; any later copy destroys its whole GameObject.
	/// </summary>
	void Awake(){
		if (Music == null) {
			DontDestroyOnLoad (gameObject);
			Music = this;
		} else if (Music != this) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Mute keeps the track running, so switching music back on resumes where it is.
	/// </summary>
	public void MusicON(){
		audiosource.mute = false;
	}

	public void MusicOFF(){
		audiosource.mute = true;
	}

	/// <summary>
	/// The option menu's music button: turns the music off or back on and keeps the choice in
	/// PlayerPrefs "MUSIC" (1 = off), which the scenes read when they start.
	/// </summary>
	public void MusicOnOff(){
		if (PlayerPrefs.GetInt("MUSIC") != 1) {
			PlayerPrefs.SetInt("MUSIC", 1);
			MusicOFF();
		} else {
			PlayerPrefs.SetInt("MUSIC", 0);
			MusicON();
		}
	}

	public void MusicStop(){
		audiosource.Stop ();
	}

	public void BG_menu(){
		PlayBGM (menuBGM);
	}
	public void BG_Escape(){
		PlayBGM (escapeBGM);
	}
	public void BG_Obstacle(){
		PlayBGM (obstacleBGM);
	}
	public void BG_Egg(){
		PlayBGM (eggBGM);
	}
	public void BG_Blocks(){
		PlayBGM (blocksBGM);
	}
	public void BG_Boss(){
		PlayBGM (bossBGM);
	}
	public void BG_Battle(){
		PlayBGM (battleBGM);
	}

	/// <summary>
	/// The same clip already playing is left alone, so returning to the menu does not restart it.
	/// </summary>
	void PlayBGM(AudioClip clip){
		if (audiosource.clip == clip && audiosource.isPlaying) {
			return;
		}
		audiosource.clip = clip;
		audiosource.Play ();
	}
}
