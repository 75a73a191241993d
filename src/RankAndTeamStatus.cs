/*
 * Tracks two sides' mission progress toward a shared goal and shows it on a slider. Each
 * GetMission call adds a random amount to one side, updates that side's remaining count and
 * recomputes the slider through TotStatus. TotStatus also passes the new slider value to
 * RankAndTeamStatusImage.SliderCheck and swaps the handle's flag sprite according to who leads.
 * SetMissionHp sends given values through the same computation, and MissionSet picks the mission
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
public class RankAndTeamStatus : MonoBehaviour {
	public RankAndTeamStatusImage rankAndTeamStatusImage;
	public Slider slider;
	public float totValue;
	public int user1Damage;
	public int user2Damage;
	public int userHP;
	public int enemyHP;
	public int missionGoal = 20;
	public Sprite[] flagImages;
	public Text userMissionCntText;
	public Text userOtherMissionCntText;
	private bool isGameSet;

	public Sprite[] missionSprites;
	public Image userMissionImage;
	public Image userOtherMissionImage;

	public Sprite[] emoticons;
	public Image userEmoticon;
	public Image enemyEmoticon;

	public Sprite[] blocks;
	void Start () {
		EffectSpawner.effect.MonsterClone.gameObject.SetActive(false);
		EffectSpawner.effect.CageHp.transform.parent.gameObject.GetComponent<Image>().color = new Vector4(1,1,1,0);
	}

	public void SetMissionHp(int maxMission,int myhp,int enemyhp) {
		missionGoal = maxMission;
		userMissionCntText.text = myhp.ToString();
		userOtherMissionCntText.text = enemyhp.ToString();
		TotStatus(myhp,enemyhp);
	}
	public void GetMission_user1Damage () {
		// The int overload of Random.Range excludes its upper bound, so each call adds 1 or 2.
		int random = UnityEngine.Random.Range(1,3);
		user1Damage += random;
		int striteHp = missionGoal - user1Damage;
		// With goal 20 and damage 19, adding 2 gives 21, so the display shows 0, damage is stored
		// as 20 and isGameSet becomes true.
		if (striteHp <= 0) {
			striteHp = 0;
			user1Damage = missionGoal;
			isGameSet = true;
		}
		userMissionCntText.text = striteHp.ToString();
		TotStatus(user1Damage,user2Damage);
	}
	public void GetMission_user2Damage () {
		int random = UnityEngine.Random.Range(1,3);
		user2Damage += random;
		int striteHp = missionGoal - user2Damage;
		if (striteHp <= 0) {
			striteHp = 0;
			user2Damage = missionGoal;
			isGameSet = true;
		}
		userOtherMissionCntText.text = striteHp.ToString();
		TotStatus(user1Damage,user2Damage);
	}

	private void TotStatus (float user1,float user2) {
		
		totValue = user1 + user2;
		// Side 1's share of the total is scaled to 0–10. With user1 6 and user2 4 the total is 10,
		// so the values are 6 and 4, the slider is set to 6 and flagImages[0] is chosen.
		float user1Value = (user1 / totValue) * 10;
		float user2Value = (user2 / totValue) * 10;
		
		slider.value = user1Value;
		rankAndTeamStatusImage.SliderCheck();
		
		// flagImages[0] is used when side 1 leads, [2] on a tie and [1] otherwise.
		if (user2Value < user1Value) {
			slider.handleRect.GetComponent<Image>().sprite = flagImages[0];
		} else if (user2Value == user1Value) {
			slider.handleRect.GetComponent<Image>().sprite = flagImages[2];
		} else {
			slider.handleRect.GetComponent<Image>().sprite = flagImages[1];
		}
	}

	/// <summary>
	/// Resets both counts and puts the slider back at its midpoint of 5, then re-runs Start to hide
	/// the clone and the cage background again.
	/// </summary>
	private void InitData () {
		totValue = 0;
		user1Damage = 0;
		user2Damage = 0;
		slider.value = 5;
		Start();
	}

	public void MissionSet (int mis) {
		// For mission 3 the icon is taken from blocks at the current GribManager.cell.blockType.
		// Any other value indexes missionSprites directly.
		if (mis == 3) {
			userMissionImage.sprite = blocks[GribManager.cell.blockType];
			userOtherMissionImage.sprite = blocks[GribManager.cell.blockType];
		} else {
			userMissionImage.sprite = missionSprites[mis];
			userOtherMissionImage.sprite = missionSprites[mis];
		}
	}
}
