/*
 * Fills a two-player matching screen, with the local player on the my_ widgets and the opponent on
 * the friend_ widgets, from cached server answers held by the CGamePlayerMgr singleton, so those
 * answers must already be loaded when a method runs. Each entry point plays the matching sound
 * first and then picks a layout. Ranked layouts show score, rank and a grade icon and hide the
 * character icons, while the other layout does the reverse and shows character portraits.
 * SetMatchInfo and SetMatchInfo_Invited end by overwriting both nickname labels, so the names
 * written inside their branches never remain, and RankBattleMatchInfo has no such overwrite.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CMatchingRoomMold : MonoBehaviour {
	/// <summary>
	/// Local player's widgets: the score and level icon are shown only in ranked layouts, and the
	/// character icon only in the other layout.
	/// </summary>
	public Text my_score;
	public Text my_rank;
	public Text my_nickname;
	public Image my_levelicon;  
	public Image my_charicon;

	/// <summary>
	/// Opponent's widgets, toggled in step with the local player's set.
	/// </summary>
	public Text friend_score;
	public Text friend_rank;
	public Text friend_nickname;
	public Image friend_levelicon;
	public Image friend_charicon;

	public GameObject fadeinpanel;

	/// <summary>
	/// Handles a match the player entered directly: mode 1 takes both players' rank data from the
	/// stored rank-battle answers, and any other mode shows character portraits from the login
	/// answer. The nick argument becomes the opponent's name in every mode.
	/// </summary>
	public void SetMatchInfo(int mode, string roomnum, string nick)
	{
		SoundController.Sound.MatchingFx();

		if (mode == 1) {
			my_score.gameObject.SetActive (true);
			my_levelicon.gameObject.SetActive (true);
			my_charicon.gameObject.SetActive (false);

			friend_score.gameObject.SetActive (true);
			friend_levelicon.gameObject.SetActive (true);
			friend_charicon.gameObject.SetActive (false);

			StringBuilder my_score_str = new StringBuilder (CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].score);
			my_score_str.Append (" 점");
			my_score.text = my_score_str.ToString ();

			my_nickname.text = CGamePlayerMgr.GetInst().mRankBttleStageAns.result.my [0].nickName;

			// Grade picks the icon by name, e.g. grade 3 loads the sprite at
			// Images/Ranking/bigrank3 from a Resources folder, and a missing sprite gives null.
			StringBuilder my_level = new StringBuilder ("Images/Ranking/bigrank");
			my_level.Append (CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].grade);
			my_levelicon.sprite = Resources.Load<Sprite> (my_level.ToString ());

			my_rank.text = CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].rank.ToString ();

			StringBuilder friend_score_str = new StringBuilder ();
			// The opponent's values come from the user lookup answer's other entry, not from the
			// stage answer used for the local player.
			friend_score_str.Append (CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.score);
			friend_score_str.Append (" 점");
			friend_score.text = friend_score_str.ToString ();

			friend_nickname.text = CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.nickName;

			StringBuilder friend_level = new StringBuilder ("Images/Ranking/bigrank");
			friend_level.Append (CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.grade);
			friend_levelicon.sprite = Resources.Load<Sprite> (friend_level.ToString ());

			friend_rank.text = CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.rank.ToString ();
		}
		else {
			my_score.gameObject.SetActive (false);
			my_levelicon.gameObject.SetActive (false);
			my_charicon.gameObject.SetActive (true);

			friend_score.gameObject.SetActive (false);
			friend_levelicon.gameObject.SetActive (false);
			friend_charicon.gameObject.SetActive (true);

			// The portrait path is the character id appended to Images/Char/b, e.g. id 7 loads
			// Images/Char/b7.
			friend_charicon.sprite = Resources.Load<Sprite> ("Images/Char/b" + CGamePlayerMgr.GetInst ().mLoginAns.result.info.net_EnemySelectedCharId);
			my_charicon.sprite = Resources.Load<Sprite> ("Images/Char/b" + CGamePlayerMgr.GetInst ().mLoginAns.result.info.selectedCharacterId);
		}
		// Runs after either branch, so the login nickname and the nick argument replace any names
		// set above.
		my_nickname.text = CGamePlayerMgr.GetInst ().mLoginAns.result.info.nickName;
		friend_nickname.text = nick;
	}

	/// <summary>
	/// Handles a match reached through an invitation. With mode 1, realtimemode 0 reuses the stored
	/// rank-battle answers, and realtimemode 1 takes the local player's score, grade and rank from
	/// the event stage answer and the opponent's from the score, grade and rank arguments. Any
	/// other realtimemode shows the score views but writes no new text to them, and any other mode
	/// shows portraits, with charid choosing the opponent's.
	/// </summary>
	public void SetMatchInfo_Invited(int mode, int realtimemode, string roomnum, string invitorNick, int charid, int grade, int rank, string score, string eNick)
	{
		SoundController.Sound.MatchingFx();

		if (mode == 1)
		{
			my_score.gameObject.SetActive (true);
			my_levelicon.gameObject.SetActive (true);
			my_charicon.gameObject.SetActive (false);

			friend_score.gameObject.SetActive (true);
			friend_levelicon.gameObject.SetActive (true);
			friend_charicon.gameObject.SetActive (false);

			if (realtimemode == 0) {
				//스코어매치업
				StringBuilder my_score_str = new StringBuilder (CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].score);
				my_score_str.Append (" 점");
				my_score.text = my_score_str.ToString ();

				my_nickname.text = CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].nickName;

				StringBuilder my_level = new StringBuilder ("Images/Ranking/bigrank");
				my_level.Append (CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].grade);
				my_levelicon.sprite = Resources.Load<Sprite> (my_level.ToString ());

				my_rank.text = CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].rank.ToString ();

				StringBuilder friend_score_str = new StringBuilder ();
				friend_score_str.Append (CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.score);
				friend_score_str.Append (" 점");
				friend_score.text = friend_score_str.ToString ();

				friend_nickname.text = CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.nickName;

				StringBuilder friend_level = new StringBuilder ("Images/Ranking/bigrank");
				friend_level.Append (CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.grade);
				friend_levelicon.sprite = Resources.Load<Sprite> (friend_level.ToString ());

				friend_rank.text = CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.rank.ToString ();
			} else if (realtimemode == 1) {
				//리얼타임매치업
				//내 정보
				StringBuilder my_score_str = new StringBuilder (CGamePlayerMgr.GetInst ().mEventGetStageNetworkAns.result.myScore);
				my_score_str.Append (" 점");
				my_score.text = my_score_str.ToString ();

				my_nickname.text = CGamePlayerMgr.GetInst ().mLoginAns.result.info.nickName;

				StringBuilder my_level = new StringBuilder ("Images/Ranking/bigrank");
				my_level.Append (CGamePlayerMgr.GetInst ().mEventGetStageNetworkAns.result.myGrade);
				my_levelicon.sprite = Resources.Load<Sprite> (my_level.ToString ());

				my_rank.text = CGamePlayerMgr.GetInst ().mEventGetStageNetworkAns.result.myRank.ToString ();

				//친구 정보
				StringBuilder friend_score_str = new StringBuilder ();
				// The score arrives already as a string and is shown as given, followed by the
				// suffix.
				friend_score_str.Append (score);
				friend_score_str.Append (" 점");
				friend_score.text = friend_score_str.ToString ();

				// eNick is replaced by invitorNick before the method returns.
				friend_nickname.text = eNick;

				StringBuilder friend_level = new StringBuilder ("Images/Ranking/bigrank");
				friend_level.Append (grade);
				friend_levelicon.sprite = Resources.Load<Sprite> (friend_level.ToString ());

				friend_rank.text = rank.ToString ();
			}

		}
		else
		{
			my_score.gameObject.SetActive (false);
			my_levelicon.gameObject.SetActive (false);
			my_charicon.gameObject.SetActive (true);

			friend_score.gameObject.SetActive (false);
			friend_levelicon.gameObject.SetActive (false);
			friend_charicon.gameObject.SetActive (true);

			// charid comes from the invitation, while the local portrait still uses the id stored
			// at login.
			friend_charicon.sprite = Resources.Load<Sprite> ("Images/Char/b" + charid);
			my_charicon.sprite = Resources.Load<Sprite> ("Images/Char/b" + CGamePlayerMgr.GetInst ().mLoginAns.result.info.selectedCharacterId);
		}
		// Both names are set last in every branch, so the opponent label always ends up showing
		// invitorNick.
		friend_nickname.text = invitorNick; 
	  	my_nickname.text = CGamePlayerMgr.GetInst ().mLoginAns.result.info.nickName;
	}
	/// <summary>
	/// Ranked-only version of SetMatchInfo's mode 1 layout. Both nicknames stay as the rank-battle
	/// answers give them, because nothing overwrites them afterward.
	/// </summary>
	public void RankBattleMatchInfo()
	{
		SoundController.Sound.MatchingFx();

		my_score.gameObject.SetActive(true);
		my_levelicon.gameObject.SetActive(true);
		my_charicon.gameObject.SetActive(false);

		friend_score.gameObject.SetActive(true);
		friend_levelicon.gameObject.SetActive(true);
		friend_charicon.gameObject.SetActive(false);

		StringBuilder my_score_str = new StringBuilder(CGamePlayerMgr.GetInst().mRankBttleStageAns.result.my[0].score);
		my_score_str.Append(" 점");
		my_score.text = my_score_str.ToString();
		
		my_nickname.text = CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].nickName;

		StringBuilder my_level = new StringBuilder ("Images/Ranking/bigrank");
		my_level.Append(CGamePlayerMgr.GetInst ().mRankBttleStageAns.result.my [0].grade);
		my_levelicon.sprite = Resources.Load<Sprite> (my_level.ToString());

		my_rank.text = CGamePlayerMgr.GetInst().mRankBttleStageAns.result.my[0].rank.ToString();

		StringBuilder friend_score_str = new StringBuilder();
		friend_score_str.Append(CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.score);
		friend_score_str.Append(" 점");
		friend_score.text = friend_score_str.ToString();

		friend_nickname.text = CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.nickName;

		StringBuilder friend_level = new StringBuilder ("Images/Ranking/bigrank");
		friend_level.Append(CGamePlayerMgr.GetInst ().mRankBattleGetUserAns.result.other.grade);
		friend_levelicon.sprite = Resources.Load<Sprite> (friend_level.ToString());

		friend_rank.text = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.rank.ToString();
	}

}
