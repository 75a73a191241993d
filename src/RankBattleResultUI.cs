/*
 * Shows the rank battle result screen. In Start, when inGameMode is 3, BattleGameMode 0 posts a
 * save request and fills the screen from the server reply in OnRankGameSaveDataAns. Any other
 * BattleGameMode fills it from the stored mNetWorkBattleGameSave. Both paths show score, rank, the
 * grade image and draw, win or loss visuals. They then either enable the exit button or, on a
 * grade change, open the rank change panel after 0.8 seconds. goHome fades out and loads the
 * loading scene with "Main" as its target.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RankBattleResultUI : MonoBehaviour {
	public Image mpGradeImage;
    public Text mpGradeRankText;
    public Text mpRankText;
    public Text mpTotalScore;
	public Text mpChangedScore;
	public Image resultText;
	public Image resultBack;
	public Image drawImage;
	public Sprite[] mpResultTextImage;
	public Sprite[] mpResultBackImage;
	public GameObject fadeoutPanel;
	string[] spItem;
	private
	RankGameSaveAns tRankGameSaveAns;
	public mpChangeRank changRankPanel;
	public Button extiButton;
	void Start () {
		tRankGameSaveAns = new RankGameSaveAns ();
		// Stays disabled until a result with no grade change or a failed save is shown, or until
		// SetOnButton is called.
		extiButton.interactable = false;

		// In any other mode nothing is filled in, and the exit button stays disabled until
		// SetOnButton.
		if (GameController.action.inGameMode == 3) {
			if(CGamePlayerMgr.GetInst().BattleGameMode == 0) {
				RankGameSaveData();
			}
			else {
				RankBattleResult();
			}
		}
		
	}

	public void goHome() {
		PlayerPrefs.SetInt("islobbybattle",1);
		StartCoroutine(LoadMain());
	}

	/// <summary>
	/// targetScene is assigned before LoadScene, and the fade panel is visible for half a second
	/// before the switch.
	/// </summary>
	private IEnumerator LoadMain () {
		fadeoutPanel.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		MusicController.Music.BG_menu();
		CGamePlayerMgr.GetInst().targetScene = "Main";
		SceneManager.LoadScene("LoadingScene_map");
	}
	/// <summary>
	/// Builds the request from the zone, the player id and auth token, the current event stage type
	/// and both characters' HP. It serialises the request to JSON, AES-encrypts it with mPass and
	/// posts it as the "data" field. The reply arrives in OnRankGameSaveDataAns.
	/// </summary>
	private void RankGameSaveData()
	{
		string mUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
		Dictionary<string, string> mJson = null;
		
		mJson = new Dictionary<string, string>();

		RankGameSaveReq req;
		req = new RankGameSaveReq ();
		req.method = "net.game.save";
		req.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		req.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		req.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
		req.missionType = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.type;
		// The cast truncates, so an HP of 37.8 is sent as 37.
		req.health = (int)GameController.action.myCharHp.value;
		req.healthOther = (int)GameController.action.enemyCharHp.value;


		
		string strJson = string.Empty;
		strJson = JsonUtility.ToJson(req);
		AES aes;
		aes = new AES ();
		strJson = aes.AESEncrypt256(strJson, CGamePlayerMgr.GetInst().mPass);
		
		mJson.Add("data", strJson);
		if(Application.version == "9.02")
		{
			mJson.Add("version", Application.version);
		}

		CGameClient.GetInst().post(mUrl, mJson, this, new CGameClient.DataHandler(OnRankGameSaveDataAns))
			;
	}

	public void OnRankGameSaveDataAns(string tJsonString)
	{
		tRankGameSaveAns = JsonUtility.FromJson<RankGameSaveAns>(tJsonString);
		// On any status other than "ok", the reason is logged and the exit button is enabled so
		// the player can leave.
		if (tRankGameSaveAns.status == "ok") {
			mpTotalScore.text = tRankGameSaveAns.result.score.ToString() + "점";
			mpGradeRankText.text = tRankGameSaveAns.result.rank.ToString();
			// The grade is appended to the path, so grade 3 loads "Images/Ranking/bigrank3" from
			// Resources.
			StringBuilder imagePath = new StringBuilder("Images/Ranking/bigrank");
			imagePath.Append(tRankGameSaveAns.result.grade);
			mpGradeImage.sprite = Resources.Load<Sprite>(imagePath.ToString());
			// The scoreChange value gets its sign prepended, so a loss with 15 shows "-15". Any
			// win value other than 0, 1 or -1 leaves the result image, background and score change
			// untouched.
			if (tRankGameSaveAns.result.win == 0) {
				mpChangedScore.text = string.Empty;
				resultText.sprite = mpResultTextImage[0];
				resultBack.gameObject.SetActive(false);
				drawImage.gameObject.SetActive(true);
				SoundController.Sound.Battle_RankDownFx();
			} else if (tRankGameSaveAns.result.win == 1) {
				mpChangedScore.text = "+" + tRankGameSaveAns.result.scoreChange.ToString();
				resultText.sprite = mpResultTextImage[1];
				resultBack.sprite = mpResultBackImage[1];
				SoundController.Sound.Battle_RankUPFx();
			} else if (tRankGameSaveAns.result.win == -1) {
				mpChangedScore.text = "-" + tRankGameSaveAns.result.scoreChange.ToString();
				resultText.sprite = mpResultTextImage[2];
				resultBack.sprite = mpResultBackImage[0];
				SoundController.Sound.Battle_RankDownFx();
			}
			// On a grade change the exit button stays disabled here and is enabled only through
			// SetOnButton.
			if (tRankGameSaveAns.result.gradeChange != 0) {
				StartCoroutine(Co_SetResult(tRankGameSaveAns.result.gradeChange,tRankGameSaveAns.result.grade,tRankGameSaveAns.result.rank));
			} else {
				extiButton.interactable = true;
			}
		}
		else {
			Debug.Log (tRankGameSaveAns.reason);
			extiButton.interactable = true;
		}

		// Runs after both the success and failure branches, so the game room socket is always
		// closed once the reply is handled.
		NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.Disconnect();
    }

	/// <summary>
	/// gradeChange is never zero here. Positive values call SetRankUp and negative values call
	/// SetRankDown after the 0.8 second delay.
	/// </summary>
	private IEnumerator Co_SetResult (int gradeChange,int grade, int rank) {
		yield return new WaitForSeconds(0.8f);
		changRankPanel.gameObject.SetActive(true);
		if (gradeChange > 0) {
			changRankPanel.SetRankUp(grade,rank);
		} else {
			changRankPanel.SetRankDown(grade,rank);
		}
	}

	public void SetOnButton () {
		extiButton.interactable = true;
	}

	/// <summary>
	/// Follows the success branch of OnRankGameSaveDataAns using data that is already stored. It
	/// plays no sounds and does not close the socket.
	/// </summary>
	private void RankBattleResult () {
		NetBattleGameSave battleGameSave = CGamePlayerMgr.GetInst().mNetWorkBattleGameSave;
        mpTotalScore.text = battleGameSave.score.ToString() + "점";
		mpGradeRankText.text = battleGameSave.rank.ToString();
		StringBuilder imagePath = new StringBuilder("Images/Ranking/bigrank");
		imagePath.Append(battleGameSave.grade);
		mpGradeImage.sprite = Resources.Load<Sprite>(imagePath.ToString());
		if (battleGameSave.win == 0) {
			mpChangedScore.text = string.Empty;
			resultText.sprite = mpResultTextImage[0];
			resultBack.gameObject.SetActive(false);
			drawImage.gameObject.SetActive(true);
		} else if (battleGameSave.win == 1) {
			mpChangedScore.text = "+" + battleGameSave.scoreChange.ToString();
			resultText.sprite = mpResultTextImage[1];
			resultBack.sprite = mpResultBackImage[1];
		} else if (battleGameSave.win == -1) {
			mpChangedScore.text = "-" + battleGameSave.scoreChange.ToString();
			resultText.sprite = mpResultTextImage[2];
			resultBack.sprite = mpResultBackImage[0];
		}
		//티어가 바뀌었다면
		Debug.Log("GradeChange "+battleGameSave.gradeChange);
		if (battleGameSave.gradeChange != 0) {
			StartCoroutine(Co_SetResult(battleGameSave.gradeChange,battleGameSave.grade,battleGameSave.rank));
		} else {
			extiButton.interactable = true;
		}
	}
}
