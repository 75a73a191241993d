/*
 * Plays the game's one-shot sound effects through a single persistent AudioSource, with each
 * public method tied to a fixed slot in the inspector-filled fxSounds or SoundClips arrays. Awake
 * keeps one instance alive across scene loads and exposes it through the static Sound field, so
 * callers reach it as SoundController.Sound. Some methods chain a second clip with Invoke after a
 * delay. Others set a private bool that an Invoke callback clears later, so repeat calls inside
 * that window are dropped. Because every clip shares one source, muting it silences all of them,
 * and an isPlaying check sees any clip on it.
 */
using UnityEngine;
public class SoundController : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to run Awake and null before that, so a call through it before any
	/// instance has woken throws NullReferenceException.
	/// </summary>
	public static SoundController Sound;
	/// <summary>
	/// Slots are fixed by index in the methods below. If an inspector array is shorter than an
	/// index a method uses, that call throws IndexOutOfRangeException and plays nothing.
	/// </summary>
	public AudioClip[] SoundClips;
	public AudioClip[] fxSounds; 
	/// <summary>
	/// PlayOneShot layers each clip on this source instead of replacing the current one, so mute
	/// and isPlaying apply to all overlapping clips together.
	/// </summary>
	public AudioSource audiosource;

	/// <summary>
	/// Throttle flags for TimeBonusScore and TimeBonusScoreUp. Each is set when its clip plays and
	/// cleared by the matching Invoke callback 1.4 s or 3.5 s later.
	/// </summary>
	bool checktimebonusdown = false;
	bool checktimebonusdup = false;

	/// <summary>
	/// A second controller, such as one placed in a scene loaded later, destroys its own GameObject
	/// so only the first survives. DontDestroyOnLoad keeps that first one from being unloaded with
	/// its scene.
	/// </summary>
	void Awake(){
		if (Sound == null) {
			DontDestroyOnLoad (gameObject);
			Sound = this;
		} else if (Sound != this) {
			Destroy (gameObject);
		}
	}


	/// <summary>
	/// Mute silences the source without stopping it, so clips started while muted keep running and
	/// become audible if they are still playing when this is called.
	/// </summary>
	public void SoundON(){
		audiosource.mute = false;
	}

	public void SoundOFF(){
		audiosource.mute = true;
	}

	/// <summary>
	/// The option menu's sound button: turns the effects off or back on and keeps the choice in
	/// PlayerPrefs "SOUND" (1 = off), which the scenes read when they start.
	/// </summary>
	public void SoundOnOff(){
		// Any value other than 1 counts as on, including the 0 GetInt returns for a missing key,
		// so the first press on a fresh install turns sound off.
		if (PlayerPrefs.GetInt("SOUND") != 1) {
			PlayerPrefs.SetInt("SOUND", 1);
			SoundOFF();
		} else {
			PlayerPrefs.SetInt("SOUND", 0);
			SoundON();
		}
	}
	/// <summary>
	/// Empty, so calling it plays nothing.
	/// </summary>
	public void StandardButtonClick(){
	}
	public void Char_Skill_Equiped(){
		audiosource.PlayOneShot (fxSounds[2]);
	}
	public void TabButtonClick(){
		audiosource.PlayOneShot (fxSounds [1]);
	}
	public void LineAttackFx(){
		audiosource.PlayOneShot (fxSounds [3]);
		// Each call queues its own follow-up clip 0.8 s later. Two quick calls give two
		// follow-ups, because nothing merges them.
		Invoke ("LineAttackAfter", 0.8f);
	}
	public void CroskillShot(){
		audiosource.PlayOneShot (fxSounds [73]);
	}

	void LineAttackAfter(){
		audiosource.PlayOneShot (fxSounds [75]);
	}

	public void BombAttackFx(){
		audiosource.PlayOneShot (fxSounds [4]);
	}
	public void GoldSkillFx(){
		// Starts two overlapping copies of the same clip at once.
		audiosource.PlayOneShot (fxSounds [5]);
		audiosource.PlayOneShot (fxSounds [5]);
	}
	public void BoltSkillFx(){
		audiosource.PlayOneShot (fxSounds [6]);
	}
	public void MagicSkillFx(){
		audiosource.PlayOneShot (fxSounds [7]);
	}
	public void MaruSkillFx(){
		audiosource.PlayOneShot (fxSounds [8]);
	}
	public void NavySkillFx(){
		audiosource.PlayOneShot (fxSounds [9]);
	}
	public void CloverSkillFx(){
		audiosource.PlayOneShot (fxSounds [10]);
	}
	public void HaniSkillFx(){
		audiosource.PlayOneShot (fxSounds [11]);
	}
	public void BrainSkill(){
		audiosource.PlayOneShot (fxSounds [69]);
	}

	#region Attack_A-Tech
	public void CharacterAttack_Standard(){
		audiosource.PlayOneShot (fxSounds [12]);
	}

	public void CharacterAttack_Special(){
		audiosource.PlayOneShot (fxSounds [13]);
	}
	#endregion
	public void FinishActionFx(){
		audiosource.PlayOneShot (fxSounds [14]);
	}

	public void TimeBonusScore(){
		// Calls that arrive within 1.4 s of the last accepted one are ignored. For example, calls
		// at 0 s, 1.0 s and 1.5 s play only at 0 s and 1.5 s.
		if (!checktimebonusdown) {
			checktimebonusdown = true;
			audiosource.PlayOneShot (fxSounds [76]);
			Invoke("TimeBonusScore_invoke", 1.4f);
		}
	}

	void TimeBonusScore_invoke(){
		checktimebonusdown = false;
	}

	public void TimeBonusScoreUp(){
		// Same pattern as TimeBonusScore, but with its own flag and a 3.5 s window, so the two
		// sounds do not block each other.
		if (!checktimebonusdup) {
			checktimebonusdup = true;
			audiosource.PlayOneShot (fxSounds [77]);
			Invoke("TimeBonusScoreUp_invoke", 3.5f);
		}
	}

	void TimeBonusScoreUp_invoke(){
		checktimebonusdup = false;
	}

	public void BonusTimeFx(){
		audiosource.PlayOneShot (fxSounds [15]);
	}
	public void MonsterAttackFx(){
		audiosource.PlayOneShot (fxSounds [16]);
	}
	/// <summary>
	/// Empty, so calling it plays nothing.
	/// </summary>
	public void WinMelody(){
	}
	public void LoseMelody(){
		audiosource.PlayOneShot (fxSounds [18]);
	}

	public void LoginCharacterAni(){
		audiosource.PlayOneShot (fxSounds [23]);
	}
	public void WorldMapMoving(){
		audiosource.PlayOneShot (fxSounds [24]);
	}
	public void StartInMapInfo(){

		audiosource.PlayOneShot (fxSounds [26]);
	}
	public void CharacterEquipedEffect(){

		audiosource.PlayOneShot (fxSounds [27]);
	}
	public void ObstacleBackCrash(){
		// Plays only when the shared source is silent, so any other effect still playing
		// suppresses it, not just an earlier copy of this clip.
		if (!audiosource.isPlaying) {
			audiosource.PlayOneShot (fxSounds [28]);
		}
	}

	public void GoStageButtonInMain(){

		audiosource.PlayOneShot (fxSounds [29]);
	}
	public void Destroy_GravityBlock(){
		audiosource.PlayOneShot (fxSounds [25]);
	}
	public void WarningSound(){
		audiosource.PlayOneShot (fxSounds [30]);
	}
	public void WinStarSound(){
		audiosource.PlayOneShot(fxSounds [31]);
	}

	public void WinStarSound1(){
		audiosource.PlayOneShot(fxSounds [78]);
	}
	public void WinStarSound2(){
		audiosource.PlayOneShot(fxSounds [79]);
	}
	public void WinStarSound3(){
		audiosource.PlayOneShot(fxSounds [80]);
	}
	public void UpScore(){

		audiosource.PlayOneShot (fxSounds [32]);
	}
	public void GetCoin(int i){
	
		// Only 1 and 2 play anything; any other value does nothing.
		if (i == 1) {
			audiosource.PlayOneShot (fxSounds [33]);
		}  
		if (i == 2) {
			audiosource.PlayOneShot (fxSounds [62]);
		}
	}
	public void LevelUp(){
		
		audiosource.PlayOneShot (fxSounds [34]);
	}
	public void FirstClearpopUP(){
		
		audiosource.PlayOneShot (fxSounds [35]);
	}
	public void GameOver(){
		
		audiosource.PlayOneShot (fxSounds [36]);
	}
	public void ClearDoorClose(){
		
		audiosource.PlayOneShot (fxSounds [37]);
	}
	public void ClearEffect(){
		
		audiosource.PlayOneShot (fxSounds [38]);
	}
	public void ClearFlyAttack(){
		
		audiosource.PlayOneShot (fxSounds [39]);
	}
	public void MonsterFinish(){
		
		audiosource.PlayOneShot (fxSounds [40]);
	}
	public void MonsterDefence(){
		
		audiosource.PlayOneShot (fxSounds [41]);
	}
	public void EscapeGagueup(){
		// Same isPlaying gate as ObstacleBackCrash.
		if (!audiosource.isPlaying) {
			audiosource.PlayOneShot (fxSounds [42]);
		}
	}

	public void CroSkillAni(){
		audiosource.PlayOneShot (fxSounds [43]);
	}
	public void BoltSkillAni(){
		audiosource.PlayOneShot (fxSounds [44]);
	}
	public void MagicSkillAni(){
		// Same isPlaying gate as ObstacleBackCrash.
		if (!audiosource.isPlaying) {
			audiosource.PlayOneShot (fxSounds [45]);
		}
	}
	public void CloverSkillAni(){
		audiosource.PlayOneShot (fxSounds [46]);
	}
	public void NavySkillAni(){
		audiosource.PlayOneShot (fxSounds [47]);
	}
	public void GoldSkillAni(){
		audiosource.PlayOneShot (fxSounds [48]);
	}
	public void GravitySkillEffect(){
		audiosource.PlayOneShot (fxSounds [49]);
	}
	public void StartSpin(){
		
		audiosource.PlayOneShot (fxSounds [50]);
	}
	public void RoundSpin(){
		audiosource.PlayOneShot (fxSounds [51]);
	}
	public void DailyCheck(){
		audiosource.PlayOneShot (fxSounds [53]);
	}
	public void DailyCheck_Mark(){
		audiosource.PlayOneShot (fxSounds [70]);
	}
	public void DailyCheckSeven(){
		audiosource.PlayOneShot (fxSounds [54]);
	}
	public void MissionPopup(){
		audiosource.PlayOneShot (fxSounds [55]);
	}
	public void Shuffle(){
		audiosource.PlayOneShot (fxSounds [56]);
	}
	public void Destroy_HelperBlock(){
		audiosource.PlayOneShot (fxSounds [57]);
		// Follows 0.2 s later with fxSounds[72], the same slot that attackSpecial plays directly.
		Invoke ("HelperSound", 0.2f);

	}
	void HelperSound(){
		audiosource.PlayOneShot (fxSounds [72]);
	}

	public void HelperBlockSound(){
		// Plays nothing now and only schedules the clip 1.3 s ahead, so each call yields one
		// delayed clip.
		Invoke ("HelperBlockSound_Invoke", 1.3f);
	}
	void HelperBlockSound_Invoke(){
		audiosource.PlayOneShot (fxSounds [74]);
	}

	public void Destroy_CouponBlock(){
		audiosource.PlayOneShot (fxSounds [58]);
	}
	public void FeverTime(){
		audiosource.PlayOneShot (fxSounds [59]);
	}
	public void NewRecord(){
		audiosource.PlayOneShot (fxSounds [61]);
	}
	public void ExpUp(){
		audiosource.PlayOneShot (fxSounds [63]);
	}

	public void GameOverAndContinue(){
		audiosource.PlayOneShot (fxSounds [64]);
	}

	public void BuyContinue(){
		audiosource.PlayOneShot (fxSounds [65]);
	}
	public void DarkjoAlam(){
		audiosource.PlayOneShot (fxSounds [66]);
	}
	public void DarkjoSet(){
		audiosource.PlayOneShot (fxSounds [67]);
	}
	public void BrainDrag(){
		audiosource.PlayOneShot (fxSounds [68]);
	}

	/// <summary>
	/// Throttle flag for LockCrash, cleared 0.5 s after each accepted play.
	/// </summary>
	bool lockC = false;
	public void Click(){
		audiosource.PlayOneShot (SoundClips [0]);
	}

	public void JewelCrash(){
		audiosource.PlayOneShot (SoundClips[1]);
	}

	public void LockCrash(){
		// Drops any call within 0.5 s of the last accepted one, so a burst of calls in a single
		// frame produces one play.
		if(!lockC){
			lockC = true;
			audiosource.PlayOneShot (SoundClips [2]);
			Invoke ("LockCrashOff", 0.5f);
		}
	}
	void LockCrashOff(){
		lockC = false;
	}
	bool iceC = false;
	public void IceCrash(){
		if(!iceC){
			iceC = true;
			// Same 0.5 s throttle as LockCrash but with its own flag, so the two do not block each
			// other. The second argument scales this clip to half volume.
			audiosource.PlayOneShot (SoundClips [3], 0.5f);
			Invoke ("IceCrashOff", 0.5f);
		}
	}
	void IceCrashOff(){
		iceC = false;
	}
	public void Win(){
		audiosource.PlayOneShot (SoundClips [4]);
	}
	public void Lose(){
		audiosource.PlayOneShot (SoundClips [5]);
	}

	public void StarIn(){
		audiosource.PlayOneShot (SoundClips [6]);
	}

	public void Fire(){
		Invoke("Fire_After", 0.2f);
		audiosource.PlayOneShot (SoundClips [7]);
		// IngameManager.mm must be set when this runs; otherwise this line throws after the clip
		// has already started and the follow-up is queued.
		IngameManager.mm.shake = 0.3f;
	}

	/// <summary>
	/// Runs the same steps as Fire.
	/// </summary>
	public void Fire_nonaudio(){
		Invoke("Fire_After", .2f);
		audiosource.PlayOneShot (SoundClips [7]);
		IngameManager.mm.shake = 0.3f;
	}

	void Fire_After(){
		audiosource.PlayOneShot (SoundClips [9]);
	}
	bool checkfire33 = false;
	/// <summary>
	/// Throttled like LockCrash, but with a 0.3 s window. The shake is set only for accepted calls,
	/// so a blocked call neither plays nor shakes.
	/// </summary>
	public void Fire33(){
		if(!checkfire33){
			checkfire33 = true;
			audiosource.PlayOneShot (SoundClips [8]);
			IngameManager.mm.shake = 0.3f;
			Invoke ("checkfire33_invoke", 0.3f);
		}

	}

	void checkfire33_invoke(){
		checkfire33 = false;
	}

	/// <summary>
	/// Empty, so calling it plays nothing.
	/// </summary>
	public void Gun(){
	}
	/// <summary>
	/// Empty, so calling it plays nothing.
	/// </summary>
	public void Boom(){
	}
	public void BlockMove(){
		audiosource.PlayOneShot (SoundClips [10]);
	}

	public void BlockRemove(){
		audiosource.PlayOneShot (SoundClips [11]);
		// Both clips start together on the shared source.
		audiosource.PlayOneShot (SoundClips [12]);
	}
	public void GoodSound(){
		audiosource.PlayOneShot (SoundClips [13]);
	}
	public void GreatSound(){
		audiosource.PlayOneShot (SoundClips [14]);
	}
	public void FantasticSound(){
		audiosource.PlayOneShot (SoundClips [15]);
	}

	public void BlockMoveBack(){
		audiosource.PlayOneShot (SoundClips [16]);
	}

	public void SkillButtonClick(){
		audiosource.PlayOneShot (SoundClips [18]);
	}
	public void BonusBlockSound(){
		audiosource.PlayOneShot (SoundClips [19]);
	}
	public void LoseSound(){
		audiosource.PlayOneShot (SoundClips [20]);
	}
	public void BlockRemoveDelay(){
		// Plays both of BlockRemove's clips 0.98 s later. Invoke looks BlockRemove up by its name,
		// so renaming that method stops this from playing.
		Invoke ("BlockRemove", 0.98f);
	}
	public void MissionComplete(){
		audiosource.PlayOneShot (SoundClips [21]);
	}
	public void EggFall(){
		audiosource.PlayOneShot (SoundClips [22]);
		
		// Follows 1.2 s later with a clip from fxSounds, the other array, not SoundClips.
		Invoke ("ChareggRescueeffect", 1.2f);
	}
	void ChareggRescueeffect(){
		audiosource.PlayOneShot (fxSounds [60]);


	}

	public void ReadyGo(){
		audiosource.PlayOneShot (SoundClips [23]);
	}

	public void BonusTimeStart(){
		audiosource.PlayOneShot (SoundClips [24]);
	}
	public void GoldBikeSound(){
		audiosource.PlayOneShot (SoundClips [25]);
	}
	public void BikeSound(){
		audiosource.PlayOneShot (fxSounds [21]);
	}
	public void SkiSound(){
		audiosource.PlayOneShot (fxSounds [20]);
	}
	public void TwoSkiSound(){
		audiosource.PlayOneShot (fxSounds [22]);
	}

	public void blockseven(){
		audiosource.PlayOneShot (fxSounds [71]);
	}
	public void attackSpecial(){
		audiosource.PlayOneShot (fxSounds [72]);
	}
	public void CollectItemGet(){
		audiosource.PlayOneShot (fxSounds [81]);
	}
	public void RainbowBlockMake(){
		audiosource.PlayOneShot (fxSounds [82]);
	}
	public void RainbowBlockDestroy(){
		audiosource.PlayOneShot (fxSounds [83]);
	}
	public void SpBossDamage(){
		audiosource.PlayOneShot (fxSounds [84]);
	}
	public void Obs_Cloud_Make(){
		audiosource.PlayOneShot (fxSounds [85]);
	}
	public void Obs_Cloud_Touch(){
		audiosource.PlayOneShot (fxSounds [86]);
	}
	public void Obs_Cloud_Destroy(){
		audiosource.PlayOneShot (fxSounds [87]);
	}
	public void MissionChange(){
		audiosource.PlayOneShot (fxSounds [88]);
	}
	public void DralelorMakeEffectBG(){
		audiosource.PlayOneShot (fxSounds [89]);
	}
	public void MegaDralelorMakeEffectFx(){
		audiosource.PlayOneShot (fxSounds [91]);
	}
	public void DralelorMakeEffectFx(){
		audiosource.PlayOneShot (fxSounds [90]);
	}
	public void DralelorEscapeFx(){
		audiosource.PlayOneShot (fxSounds [92]);
	}
	public void DralelorSkillShowFx(){
		audiosource.PlayOneShot (fxSounds [93]);
		// Chains BossStart 1.5 s later; DralelorSkillShotAni plays the same clip without that chain.
		Invoke("BossStart",1.5f);
	}
	public void Battle_winFx(){
		audiosource.PlayOneShot (fxSounds [94]);
	}
	public void Battle_DrawEfeat(){
		audiosource.PlayOneShot (fxSounds [95]);
	}
	public void Battle_RankUPFx(){
		audiosource.PlayOneShot (fxSounds [96]);
	}
	public void Battle_RankDownFx(){
		audiosource.PlayOneShot (fxSounds [97]);
	}
	public void MatchingFx(){
		// Lowers the music source to 0.3 before playing. Nothing in this class restores it, so the
		// music stays at that volume until other code changes it. MusicController.Music must
		// already be set, or this line throws.
		MusicController.Music.audiosource.volume = 0.3f;
		audiosource.PlayOneShot (fxSounds [99]);
		Invoke ("MatchingFxEffect", 0.5f);
	}
	/// <summary>
	/// Public, so it can be called directly as well as through the 0.5 s Invoke in MatchingFx.
	/// </summary>
	public void MatchingFxEffect () {
		audiosource.PlayOneShot (fxSounds [98]);
	}
	public void Battle_SpBossDamageFx(){
		audiosource.PlayOneShot (fxSounds [100]);
	}
	/// <summary>
	/// Shares slot 100 with Battle_SpBossDamageFx, so the two sound identical unless one slot is
	/// changed.
	/// </summary>
	public void Battle_EnemyDamageFx(){
		audiosource.PlayOneShot (fxSounds [100]);
	}
	public void Battle_myDamageFx(){
		audiosource.PlayOneShot (fxSounds [101]);
	}
	public void BossStart(){
		audiosource.PlayOneShot (fxSounds [102]);
	}
	public void BossDie(){
		audiosource.PlayOneShot (fxSounds [103]);
	}
	public void BossLaugh(){
		audiosource.PlayOneShot (fxSounds [104]);
	}
	#region "Dralelor_AttackFx"
	public void Dralelor_Cro_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [105]);
	}
	/// <summary>
	/// Uses its own slot, 114. No method in this class calls it after Dralelor_Cro_SkillSoundFx, so
	/// its caller decides the timing.
	/// </summary>
	public void Dralelor_Cro_SkillSoundFx_after(){
		audiosource.PlayOneShot (fxSounds [114]);
	}
	public void Dralelor_Hani_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [106]);
	}
	public void Dralelor_Bolt_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [107]);
	}
	public void Dralelor_Magic_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [108]);
	}
	public void Dralelor_Brain_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [109]);
	}
	public void Dralelor_Maru_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [110]);
	}
	public void Dralelor_Navy_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [111]);
	}
	public void Dralelor_Clover_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [112]);
	}
	public void Dralelor_Gold_SkillSoundFx(){
		audiosource.PlayOneShot (fxSounds [113]);
	}

	#endregion
	public void DralelorSkillShotAni(){
		audiosource.PlayOneShot (fxSounds [93]);
	}
	public void MegaDralelorSkillAni(){
		audiosource.PlayOneShot (fxSounds [115]);
	}
	public void MegaDralelorSkillDestroy(){
		audiosource.PlayOneShot (fxSounds [116]);
	}
	public void MegaDralelorSkillDestroy_End(){
		audiosource.PlayOneShot (fxSounds [117]);
	}
}
