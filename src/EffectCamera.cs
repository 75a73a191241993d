/*
 * Starts screen effects. Each method turns its effect object off and on so it restarts even if it
 * is still active. BossAttack sets IngameManager's shake to 0.35 and EarthQuakeAttack sets it to
 * 0.25. The static effectcamera is assigned in Start, so it is not set until this instance has
 * started.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectCamera : MonoBehaviour {

	public static EffectCamera effectcamera;

	public GameObject BossAttackEffect;
	public GameObject earthQuake;
	public GameObject preSlashAttack;
	public GameObject CharacterAttackredayobj;

	void Start () {
		effectcamera = this;
	}

	public void BossAttack(){
		BossAttackEffect.SetActive(false);
		BossAttackEffect.SetActive(true);

		IngameManager.mm.shake = 0.35f;
	}

	public void EarthQuakeAttack(){
		earthQuake.SetActive(false);
		earthQuake.SetActive(true);

		IngameManager.mm.shake = 0.25f;
	}

	public void PreSlash()
	{
		preSlashAttack.SetActive(false);
		preSlashAttack.SetActive(true);
	}

	public void CharacterAttackReady()
	{
		CharacterAttackredayobj.SetActive(false);
		CharacterAttackredayobj.SetActive(true);
	}
}
