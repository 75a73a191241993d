/*
 * Reacts to a slider value around its midpoint of 5. Below 5 it shows the win particle, above 5
 * the lose particle, and at exactly 5 neither. The private isWin remembers which banner was last
 * shown, so the status banner and the emoticons change only when the side flips. SetResultEmoticon
 * sets the final emoticons without touching that state.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankAndTeamStatusImage : MonoBehaviour {

	public Sprite[] statusSprites;
	public Image statusImage;
	public Slider slider;
	private bool isWin;

	public Sprite[] emoticons;
	public Image userEmoticon;
	public Image enemyEmoticon;

	public GameObject winParticle;
	public GameObject loseParticle;
	public void SliderCheck () {
		winParticle.SetActive(false);
		loseParticle.SetActive(false);
		if (slider.value < 5) {
			winParticle.SetActive(true);
			// Because isWin starts false, the first drop below 5 shows banner 0, while banner 1
			// appears only after a win was recorded. While the banner is still active, isWin stays
			// unchanged, so a later call tries again.
			if (!isWin) {
				if(!statusImage.gameObject.activeInHierarchy) {
					isWin = true;
					statusImage.sprite = statusSprites[0];
					statusImage.gameObject.SetActive(true);
					userEmoticon.sprite = emoticons[1];
					enemyEmoticon.sprite = emoticons[0];
					// Turning the emoticons off and on sends OnDisable and then OnEnable to their
					// components.
					userEmoticon.gameObject.SetActive(false);
					enemyEmoticon.gameObject.SetActive(false);
					userEmoticon.gameObject.SetActive(true);
					enemyEmoticon.gameObject.SetActive(true);
				}
			}
		} else if(slider.value > 5) {
			loseParticle.SetActive(true);
			if (isWin) {
				if(!statusImage.gameObject.activeInHierarchy) {
					isWin = false;
					statusImage.sprite = statusSprites[1];
					statusImage.gameObject.SetActive(true);
					userEmoticon.sprite = emoticons[0];
					enemyEmoticon.sprite = emoticons[1];
					userEmoticon.gameObject.SetActive(false);
					enemyEmoticon.gameObject.SetActive(false);
					userEmoticon.gameObject.SetActive(true);
					enemyEmoticon.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// The parameter hides the isWin field, which stays unchanged. The winner's image gets
	/// emoticons[1] and the loser's gets emoticons[2].
	/// </summary>
	public void SetResultEmoticon(bool isWin) {
		if (isWin) {
			userEmoticon.sprite = emoticons[1];
			enemyEmoticon.sprite = emoticons[2];
			userEmoticon.gameObject.SetActive(false);
			enemyEmoticon.gameObject.SetActive(false);
			userEmoticon.gameObject.SetActive(true);
			enemyEmoticon.gameObject.SetActive(true);
		} else {
			userEmoticon.sprite = emoticons[2];
			enemyEmoticon.sprite = emoticons[1];
			userEmoticon.gameObject.SetActive(false);
			enemyEmoticon.gameObject.SetActive(false);
			userEmoticon.gameObject.SetActive(true);
			enemyEmoticon.gameObject.SetActive(true);
		}
	}
}
