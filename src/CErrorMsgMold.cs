/*
 * Shows a modal error or notice popup for server replies and decides what its confirm button does
 * afterwards. Each SetErrorMsg handler first passes the reply's error code, title and message to
 * commonErrorMsg. That call resets the popup to one confirm button, sets the action to quit, and
 * handles session-level codes itself; only when it returns false does the handler choose its own
 * text and action. The chosen action is kept in mButtonType and read later by OnClickBtn_ErrorMsg
 * and OnApplicationPause. Some handlers also clear stored PlayerPrefs keys, or remove the popup at
 * once when no message should be shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CErrorMsgMold : MonoBehaviour
{
	/// <summary>
	/// Body text of the popup; every handler that shows a message writes it here.
	/// </summary>
	public Text mpErrorMsgText;

	/// <summary>
	/// commonErrorMsg switches between this text title and the mpErrorMsgTitle object. The title
	/// object is on by default, and the text title is shown only for server_ck and
	/// server_blacklist, which carry a title sent by the server.
	/// </summary>
	public Text mpErrorMsgTitleText;

	public GameObject mpErrorMsgPanel;

	public GameObject mpErrorMsgTitle;

	/// <summary>
	/// mpBtn0 is the lone confirm button of the one-button layout (ButtonChange1); mpBtn1 together
	/// with mpCancelBtn make up the two-button layout (ButtonChange2).
	/// </summary>
	public Button mpBtn0;

	public Button mpBtn1;

	public Button mpCancelBtn;

	/// <summary>
	/// Set on pause so that only a resume following a pause seen by this popup counts in
	/// OnApplicationPause; a resume call with no pause before it does nothing.
	/// </summary>
	private bool bPaused;

	/// <summary>
	/// Confirm action read by OnClickBtn_ErrorMsg: 0 closes the popup, 1 opens mUpdateURL, 2 loads
	/// the map select scene through the loading scene, 3 quits the app, and any other value does
	/// nothing. It is 0 by default until a setter runs.
	/// </summary>
	private int mButtonType;

	/// <summary>
	/// Set only by SetErrorMsgZone from the reply's upgrade URL, and opened on confirm while
	/// mButtonType is 1.
	/// </summary>
	private string mUpdateURL;

	/// <summary>
	/// Removes the whole popup object; Unity carries out the destruction after the current frame's
	/// update, so code after a call in the same handler still runs.
	/// </summary>
	public void Destroy()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Plays the shared click sound and touches no popup state.
	/// </summary>
	public void BtnSound()
	{
		SoundController.Sound.Click();
	}

	private void Start()
	{
		// The bool cast uses Unity's object test, true only when the camera has a live
		// SplashLoadingScene; disabling that component stops its Update calls while this popup
		// exists. The camera is looked up by name a second time for the write.
		if ((bool)GameObject.Find("Main Camera").GetComponent<SplashLoadingScene>())
		{
			GameObject.Find("Main Camera").GetComponent<SplashLoadingScene>().enabled = false;
		}
	}

	/// <summary>
	/// For this event-entry reply, missing phone or email, a short coupon count and an entry
	/// already made get fixed text. wrong_phone and any unlisted code show the server text instead,
	/// and confirm only closes the popup.
	/// </summary>
	public void SetErrorMsgEventDoSpecial(string tErrorMsg, CouponEventAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_phone"))
			{
				mpErrorMsgText.text = "휴대폰 번호 미입력";
			}
			else if (tErrorMsg.Equals("no_email"))
			{
				mpErrorMsgText.text = "이메일 주소 미입력";
			}
			else if (tErrorMsg.Equals("wrong_phone"))
			{
				// Server messages mark line breaks with the two characters backslash and n, and
				// Replace turns them into real newlines; for example, the sent text A\nB is shown
				// as A and B on two lines.
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
			else if (tErrorMsg.Equals("lack_mainCoupon"))
			{
				mpErrorMsgText.text = "쿠폰이 부족합니다.";
			}
			else if (tErrorMsg.Equals("already_do"))
			{
				mpErrorMsgText.text = "이미 응모 하셨습니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// Same pattern for the event data set reply: wrong_email gets fixed text, and other unmatched
	/// codes show the server text.
	/// </summary>
	public void SetErrorMsgEventSet(string tErrorMsg, EventDataSetAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_phone"))
			{
				mpErrorMsgText.text = "휴대폰 번호 미입력";
			}
			else if (tErrorMsg.Equals("no_email"))
			{
				mpErrorMsgText.text = "이메일 주소 미입력";
			}
			else if (tErrorMsg.Equals("wrong_phone"))
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
			else if (tErrorMsg.Equals("wrong_email"))
			{
				mpErrorMsgText.text = "이메일을 형식을 확인해 주세요.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// Unlike SetErrorMsgEventDoSpecial, wrong_phone gets fixed text here. A code outside the
	/// listed ones leaves the body text as it already was, with the close action.
	/// </summary>
	public void SetErrorMsgEventDo(string tErrorMsg, CouponEventAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_phone"))
			{
				mpErrorMsgText.text = "휴대폰 번호 미입력";
			}
			else if (tErrorMsg.Equals("no_email"))
			{
				mpErrorMsgText.text = "이메일 주소 미입력";
			}
			else if (tErrorMsg.Equals("wrong_phone"))
			{
				mpErrorMsgText.text = "휴대폰 번호를 제대로 입력해주세요.";
			}
			else if (tErrorMsg.Equals("lack_mainCoupon"))
			{
				mpErrorMsgText.text = "쿠폰이 부족합니다.";
			}
			else if (tErrorMsg.Equals("already_do"))
			{
				mpErrorMsgText.text = "이미 응모 하셨습니다.";
			}
		}
	}

	/// <summary>
	/// Non-common codes set action 3, so confirm quits the app. The three listed codes share one
	/// fixed text, and any other code leaves the body text unchanged.
	/// </summary>
	public void SetErrorMsgEventSave(string tErrorMsg, EventGetStageAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 3;
			if (tErrorMsg.Equals("no_score"))
			{
				mpErrorMsgText.text = "잘못된 입력입니다.";
			}
			else if (tErrorMsg.Equals("no_skill"))
			{
				mpErrorMsgText.text = "잘못된 입력입니다.";
			}
			else if (tErrorMsg.Equals("no_event"))
			{
				mpErrorMsgText.text = "잘못된 입력입니다.";
			}
		}
	}

	/// <summary>
	/// Here a non-common error shows nothing: the popup removes itself, and only the session-level
	/// codes handled in commonErrorMsg stay on screen. The gift list, friend message, ranking,
	/// event info, store buy, winner, event data and asset URL handlers follow the same pattern.
	/// </summary>
	public void SetErrorMsgGiftMsgCnt(string tErrorMsg, GiftMsgCntAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgGiftMsgList(string tErrorMsg, GiftMsgListAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgFriendMsgList(string tErrorMsg, FriendMsgListAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	/// <summary>
	/// Any non-common save error first deletes the locally stored SaveData and skill entries, so
	/// they are gone even when the popup later closes itself. The default action returns to map
	/// selection, and bad_reward switches it to quitting. Unlisted codes keep the map action and
	/// leave the body text unchanged.
	/// </summary>
	public void SetErrorMsgSave(string tErrorMsg, GameSaveAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			PlayerPrefs.DeleteKey("SaveData");
			PlayerPrefs.DeleteKey("skill");
			mButtonType = 2;
			if (tErrorMsg.Equals("no_stage"))
			{
				mpErrorMsgText.text = "no_stage.";
			}
			else if (tErrorMsg.Equals("no_isClear"))
			{
				mpErrorMsgText.text = "no_isClear.";
			}
			else if (tErrorMsg.Equals("no_score"))
			{
				mpErrorMsgText.text = "no_score.";
			}
			else if (tErrorMsg.Equals("no_coin"))
			{
				mpErrorMsgText.text = "no_coin.";
			}
			else if (tErrorMsg.Equals("no_skill"))
			{
				mpErrorMsgText.text = "no_skill.";
			}
			else if (tErrorMsg.Equals("no_coupon"))
			{
				mpErrorMsgText.text = "no_coupon.";
			}
			else if (tErrorMsg.Equals("bad_reward"))
			{
				mButtonType = 3;
				mpErrorMsgText.text = "bad_reward.";
			}
			else if (tErrorMsg.Equals("already_reward"))
			{
				// The popup closes without a message; the PlayerPrefs deletions above have already
				// run.
				Destroy();
			}
		}
	}

	/// <summary>
	/// Every non-common code, lack_hp included, sends the player back to map selection on confirm.
	/// </summary>
	public void SetErrorMsgStart(string tErrorMsg, GameStartAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 2;
			if (tErrorMsg.Equals("lack_hp"))
			{
				mpErrorMsgText.text = "하트가 부족합니다.";
			}
			else if (tErrorMsg.Equals("bad_stage"))
			{
				mpErrorMsgText.text = "잘못된 선택입니다.";
			}
			else if (tErrorMsg.Equals("no_stage"))
			{
				mpErrorMsgText.text = "잘못된 선택입니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// Unlike SetErrorMsgStart, lack_hp and unlisted codes only close the popup (action 0), while
	/// bad_stage and no_stage still return to map selection.
	/// </summary>
	public void SetErrorMsgStart2(string tErrorMsg, GameStartAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("lack_hp"))
			{
				mpErrorMsgText.text = "하트가 부족합니다.";
			}
			else if (tErrorMsg.Equals("bad_stage"))
			{
				mButtonType = 2;
				mpErrorMsgText.text = "잘못된 선택입니다.";
			}
			else if (tErrorMsg.Equals("no_stage"))
			{
				mButtonType = 2;
				mpErrorMsgText.text = "잘못된 선택입니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgJoin(string tErrorMsg, LoginResult tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_udid"))
			{
				// no_udid shows an empty body.
				mpErrorMsgText.text = string.Empty;
			}
			else if (tErrorMsg.Equals("no_nickName"))
			{
				mpErrorMsgText.text = "닉네임을 입력해 주세요.";
			}
			else if (tErrorMsg.Equals("bad_nickName"))
			{
				mpErrorMsgText.text = "욕설이 들어간 닉네임은 사용이 불가능 합니다.";
			}
			else if (tErrorMsg.Equals("wrong_nickName"))
			{
				mpErrorMsgText.text = "한글, 영문, 숫자 3자 이상 16Byte 이내로 입력해 주세요.";
			}
			else if (tErrorMsg.Equals("already_nickName"))
			{
				mpErrorMsgText.text = "닉네임이 중복 되었습니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// After the common check this always shows the server text and closes on confirm.
	/// </summary>
	public void SetErrorMsgLogin(string tErrorMsg, LoginResult tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
		}
	}

	public void SetErrorMsgNickChk(string tErrorMsg, NickNameCheckAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_nickName"))
			{
				mpErrorMsgText.text = "닉네임을 입력해 주세요.";
			}
			else if (tErrorMsg.Equals("bad_nickName"))
			{
				mpErrorMsgText.text = "욕설이 들어간 닉네임은 사용이 불가능 합니다.";
			}
			else if (tErrorMsg.Equals("wrong_nickName"))
			{
				mpErrorMsgText.text = "한글, 영문, 숫자 3자 이상 16Byte 이내로 입력해 주세요.";
			}
			else if (tErrorMsg.Equals("already_nickName"))
			{
				mpErrorMsgText.text = "닉네임이 중복 되었습니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// Both event codes return to the map. Any other code quits on confirm when the server sent
	/// text. The null check on msg picks between showing that text and closing the popup silently.
	/// </summary>
	public void SetErrorMsgGameSaveEvent(string tErrorMsg, GameSaveEventAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			if (tErrorMsg.Equals("no_event"))
			{
				mButtonType = 2;
				mpErrorMsgText.text = "대회 정보가 갱신되었습니다.";
			}
			else if (tErrorMsg.Equals("no_skill"))
			{
				mButtonType = 2;
				mpErrorMsgText.text = "대회 정보가 갱신되었습니다.";
			}
			else if (tResult.msg != null)
			{
				mButtonType = 3;
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
			else
			{
				Destroy();
			}
		}
	}

	/// <summary>
	/// Sets only the quit action, without changing text, title or button layout.
	/// </summary>
	public void SetErrorMsgServer(string tTitle, string tContent)
	{
		mButtonType = 3;
	}

	/// <summary>
	/// version_major keeps the one-button layout that commonErrorMsg set, while version_minor
	/// switches to mpBtn1 plus the cancel button. Both store the upgrade URL and set action 1.
	/// Other codes keep action 3 from commonErrorMsg and leave the body text unchanged.
	/// </summary>
	public void SetErrorMsgZone(string tErrorMsg, ZoneAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			if (tErrorMsg.Equals("version_major"))
			{
				mpErrorMsgText.text = "새로운 버전이 나왔습니다. \n 확인을 누르시면 다운로드로 이동합니다.";
				mButtonType = 1;
				mUpdateURL = tResult.upgradeUrl;
			}
			else if (tErrorMsg.Equals("version_minor"))
			{
				mpBtn1.gameObject.SetActive(true);
				mpCancelBtn.gameObject.SetActive(true);
				mpBtn0.gameObject.SetActive(false);
				mpErrorMsgText.text = "새로운 버전이 나왔습니다. \n 확인을 누르시면 다운로드로 이동합니다.";
				mButtonType = 1;
				mUpdateURL = tResult.upgradeUrl;
			}
		}
	}

	public void SetErrorMsgRoulette(string tErrorMsg, RouletteDoAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("lack_mainCoupon"))
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// lack_coin gets fixed text and other codes show the server text; SetErrorMsgCharBuy and
	/// SetErrorMsgCharBuy2 below work the same way.
	/// </summary>
	public void SetErrorMsgSkillBuy(string tErrorMsg, SkillBuyAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("lack_coin"))
			{
				mpErrorMsgText.text = "코인이 부족합니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgCharBuy(string tErrorMsg, CharacterBuyAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("lack_coin"))
			{
				mpErrorMsgText.text = "코인이 부족합니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgCharBuy2(string tErrorMsg, CharacterBuy2Ans.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("lack_coin"))
			{
				mpErrorMsgText.text = "코인이 부족합니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// Guest password lookup codes map to fixed texts; unmatched codes fall back to the server
	/// message.
	/// </summary>
	public void SetErrorMsgGuestGetPw(string tErrorMsg, GuestGetPwAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_nickName"))
			{
				mpErrorMsgText.text = "해당 닉네임을 찾을 수 없습니다.";
			}
			else if (tErrorMsg.Equals("no_guest"))
			{
				mpErrorMsgText.text = "이전 계정 혹은 현재 계정이 guest 가 아닙니다.";
			}
			else if (tErrorMsg.Equals("no_email"))
			{
				mpErrorMsgText.text = "해당 닉네임에 등록된 이메일이 없습니다.";
			}
			else if (tErrorMsg.Equals("error_email"))
			{
				mpErrorMsgText.text = "이메일 발송에 실패하였습니다.";
			}
			else if (tErrorMsg.Equals("overlap_nickName"))
			{
				mpErrorMsgText.text = "본인의 닉네임을 입력하셨습니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// wrong_pw and wrong_pw3 are told apart so that repeated failures get their own text.
	/// </summary>
	public void SetErrorMsgGuestRestore(string tErrorMsg, GuestRestoreAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_nickName"))
			{
				mpErrorMsgText.text = "해당 닉네임을 찾을 수 없습니다.";
			}
			else if (tErrorMsg.Equals("no_guest"))
			{
				mpErrorMsgText.text = "이전 계정 혹은 현재 계정이 guest 가 아닙니다.";
			}
			else if (tErrorMsg.Equals("wrong_pw"))
			{
				mpErrorMsgText.text = "비밀번호가 일치하지 않습니다.";
			}
			else if (tErrorMsg.Equals("wrong_pw3"))
			{
				mpErrorMsgText.text = "비밀번호를 3회 이상 불일치하여 재발급이 필요합니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgRank(string tErrorMsg, RankingMyAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgGiftALL(string tErrorMsg, GiftGetAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_gift_msg"))
			{
				mpErrorMsgText.text = "수령할 아이템이 없습니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgOnFriend(string tErrorMsg, FriendMsgDelAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_msg"))
			{
				mpErrorMsgText.text = "삭제할 메세지가 없습니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgEventInfoGet(string tErrorMsg, EventInfoGetAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgStoreBuy(string tErrorMsg, StoreBuyAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgWinnerMy(string tErrorMsg, WinnerMyAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgEventData(string tErrorMsg, EventDataAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgEventVideoViewCk(string tErrorMsg, EventVideoViewCkAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("lack_clearCnt"))
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgRankingMySns(string tErrorMsg, RankingMySnsAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_fid"))
			{
				mpErrorMsgText.text = "잘못된 요청입니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	/// <summary>
	/// The return value is dropped, so a non-common code sets nothing more: the popup keeps action
	/// 3, the one-button layout and its existing text.
	/// </summary>
	public void SetErrorMsgUserDel(string tErrorMsg, UserDelAns.Result tResult)
	{
		commonErrorMsg(tErrorMsg, tResult.title, tResult.msg);
	}

	/// <summary>
	/// Every non-common billing error deletes the oneBill key, whichever branch runs. Unmatched
	/// codes show the raw error code itself as the body text. The Google and iOS handlers below do
	/// the same with andBill and iosBill.
	/// </summary>
	public void SetErrorMsgOneStore(string tErrorMsg, StoreBillOnestoreAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_id"))
			{
				PlayerPrefs.DeleteKey("oneBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else if (tErrorMsg.Equals("no_token"))
			{
				PlayerPrefs.DeleteKey("oneBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else if (tErrorMsg.Equals("already_token"))
			{
				PlayerPrefs.DeleteKey("oneBill");
				mpErrorMsgText.text = "이미 결제된 토큰입니다.";
			}
			else if (tErrorMsg.Equals("no_bill"))
			{
				PlayerPrefs.DeleteKey("oneBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else
			{
				PlayerPrefs.DeleteKey("oneBill");
				mpErrorMsgText.text = tErrorMsg;
			}
		}
	}

	/// <summary>
	/// Adds no_signature to the codes that show the fixed failure text.
	/// </summary>
	public void SetErrorMsgGoogleStore(string tErrorMsg, StoreBillAndroidAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_id"))
			{
				PlayerPrefs.DeleteKey("andBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else if (tErrorMsg.Equals("no_token"))
			{
				PlayerPrefs.DeleteKey("andBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else if (tErrorMsg.Equals("already_token"))
			{
				PlayerPrefs.DeleteKey("andBill");
				mpErrorMsgText.text = "이미 결제된 토큰입니다.";
			}
			else if (tErrorMsg.Equals("no_bill"))
			{
				PlayerPrefs.DeleteKey("andBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else if (tErrorMsg.Equals("no_signature"))
			{
				PlayerPrefs.DeleteKey("andBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else
			{
				PlayerPrefs.DeleteKey("andBill");
				mpErrorMsgText.text = tErrorMsg;
			}
		}
	}

	public void SetErrorMsgIOSStore(string tErrorMsg, StoreBillIphoneAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_id"))
			{
				PlayerPrefs.DeleteKey("iosBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else if (tErrorMsg.Equals("no_token"))
			{
				PlayerPrefs.DeleteKey("iosBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else if (tErrorMsg.Equals("already_token"))
			{
				PlayerPrefs.DeleteKey("iosBill");
				mpErrorMsgText.text = "이미 결제된 토큰입니다.";
			}
			else if (tErrorMsg.Equals("no_bill"))
			{
				PlayerPrefs.DeleteKey("iosBill");
				mpErrorMsgText.text = "결제 실패";
			}
			else
			{
				PlayerPrefs.DeleteKey("iosBill");
				mpErrorMsgText.text = tErrorMsg;
			}
		}
	}

	/// <summary>
	/// Unlisted codes show the server text with newlines converted; confirm only closes.
	/// </summary>
	public void SetAdvertisingErrorMsg(string tErrorMsg, EventVideoRewardAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_eventId"))
			{
				mpErrorMsgText.text = "진행중인 이벤트가 아닙니다.";
			}
			else if (tErrorMsg.Equals("already_reward"))
			{
				mpErrorMsgText.text = "이미 시청한 광고 입니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetGetUrlAssetErrorMsg(string tErrorMsg, GetUrlAssetAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			Destroy();
		}
	}

	public void SetErrorMsgHeartSend(string tErrorMsg, RankingFidHpSendAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_fid"))
			{
				mpErrorMsgText.text = "하트 보내기에 실패하였습니다.";
			}
			else if (tErrorMsg.Equals("limit_time"))
			{
				mpErrorMsgText.text = "쿨타임 입니다.";
			}
			else
			{
				mpErrorMsgText.text = tResult.msg.Replace("\\n", "\n");
			}
		}
	}

	public void SetErrorMsgCouponNumReward(string tErrorMsg, CouponNumRewardAns.Result tResult)
	{
		if (!commonErrorMsg(tErrorMsg, tResult.title, tResult.msg))
		{
			mButtonType = 0;
			if (tErrorMsg.Equals("no_couponNum"))
			{
				mpErrorMsgText.text = "잘못된 번호 입니다.";
			}
			else
			{
				// Unlike most handlers, the server text is shown as it came, without newline
				// conversion.
				mpErrorMsgText.text = tResult.msg;
			}
		}
	}

	/// <summary>
	/// First puts the popup in its default state: title object on, text title off, one confirm
	/// button, and action 3 (quit). It returns true when it has dealt with the code itself, and the
	/// caller must then leave the popup as it is. Otherwise it returns false with the body text
	/// untouched, and the caller overrides these defaults. tErrorMsg must not be null, because
	/// Equals is called on it.
	/// </summary>
	public bool commonErrorMsg(string tErrorMsg, string tTitle = "", string tMsg = "")
	{
		mpErrorMsgTitle.SetActive(true);
		mpErrorMsgTitleText.gameObject.SetActive(false);
		// Setting quit before any check means a caller that returns without choosing an action
		// still quits on confirm.
		mButtonType = 3;
		ButtonChange1();
		if (tErrorMsg.Equals("no_auth"))
		{
			mpErrorMsgText.text = "오류가 발생하여, 게임이 종료됩니다.";
			return true;
		}
		if (tErrorMsg.Equals("error_auth"))
		{
			mpErrorMsgText.text = "다른 곳에서 동일한 계정으로 접속하였습니다.";
			return true;
		}
		if (tErrorMsg.Equals("game_reset"))
		{
			mpErrorMsgText.text = "게임데이터가 갱신되었습니다. 다시 접속하여 주십시오.";
			return true;
		}
		if (tErrorMsg.Equals("no_method"))
		{
			mpErrorMsgText.text = "오류가 발생하여, 게임이 종료됩니다.";
			return true;
		}
		if (tErrorMsg.Equals("no_pid"))
		{
			mpErrorMsgText.text = "오류가 발생하여, 게임이 종료됩니다.";
			return true;
		}
		if (tErrorMsg.Equals("no_zone"))
		{
			mpErrorMsgText.text = "오류가 발생하여, 게임이 종료됩니다.";
			return true;
		}
		if (tErrorMsg.Equals("server_ck"))
		{
			// These two codes show the title and message sent by the server in the text title, in
			// place of the title object.
			mpErrorMsgTitle.SetActive(false);
			mpErrorMsgTitleText.gameObject.SetActive(true);
			mpErrorMsgTitleText.text = tTitle;
			mpErrorMsgText.text = tMsg;
			return true;
		}
		if (tErrorMsg.Equals("server_blacklist"))
		{
			mpErrorMsgTitle.SetActive(false);
			mpErrorMsgTitleText.gameObject.SetActive(true);
			mpErrorMsgTitleText.text = tTitle;
			mpErrorMsgText.text = tMsg;
			return true;
		}
		else
		{
			mpErrorMsgTitle.SetActive(true);
			mpErrorMsgTitleText.gameObject.SetActive(false);
		}
		return false;
	}

	/// <summary>
	/// Two-button layout with a question in the body; confirm quits through action 3.
	/// </summary>
	public void SetExit()
	{
		mButtonType = 3;
		ButtonChange2();
		mpErrorMsgText.text = "종료 하시겠습니까?";
	}

	/// <summary>
	/// Sets text and the close action without touching layout or title, unlike the handlers that go
	/// through commonErrorMsg.
	/// </summary>
	public void SetErrorMsg(string tErrorMsg)
	{
		mButtonType = 0;
		mpErrorMsgText.text = tErrorMsg;
	}

	/// <summary>
	/// Same as SetErrorMsg, but confirm quits the app.
	/// </summary>
	public void SetErrorExitMsg(string tErrorMsg)
	{
		mButtonType = 3;
		mpErrorMsgText.text = tErrorMsg;
	}

	/// <summary>
	/// Stores empty strings under uuid and udid instead of deleting the keys, then shows a
	/// one-button popup whose confirm quits.
	/// </summary>
	public void FBError()
	{
		PlayerPrefs.SetString("uuid", string.Empty);
		PlayerPrefs.SetString("udid", string.Empty);
		ButtonChange1();
		mButtonType = 3;
		mpErrorMsgText.text = "페이스북 로그인에 문제가 발생 했습니다. \n 게임을 다시 실행해 주세요.";
	}

	/// <summary>
	/// One-button layout: only mpBtn0 is active.
	/// </summary>
	public void ButtonChange1()
	{
		mpBtn1.gameObject.SetActive(false);
		mpCancelBtn.gameObject.SetActive(false);
		mpBtn0.gameObject.SetActive(true);
	}

	/// <summary>
	/// Two-button layout: mpBtn1 and the cancel button are active, mpBtn0 is hidden.
	/// </summary>
	public void ButtonChange2()
	{
		Debug.Log("버튼2개");
		mpBtn0.gameObject.SetActive(false);
		mpBtn1.gameObject.SetActive(true);
		mpCancelBtn.gameObject.SetActive(true);
	}

	public void OnClickBtn_Cancel()
	{
		Destroy();
	}

	/// <summary>
	/// Case 1 leaves the popup open after opening the URL, and the quit then comes from
	/// OnApplicationPause once the app resumes. Case 2 sets the player manager's target scene name
	/// before LoadScene replaces the current scene.
	/// </summary>
	public void OnClickBtn_ErrorMsg()
	{
		switch (mButtonType)
		{
		case 0:
			Destroy();
			break;
		case 1:
			Application.OpenURL(mUpdateURL);
			break;
		case 2:
			CGamePlayerMgr.GetInst().targetScene = "MapSelectScene";
			SceneManager.LoadScene("LoadingScene_map");
			break;
		case 3:
			Application.Quit();
			break;
		}
	}

	/// <summary>
	/// While action 1 is pending, a pause followed by a resume quits the app. For example, confirm
	/// opens the upgrade URL, the app goes to the background, and returning to it ends the game. A
	/// resume with any other action does nothing.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			bPaused = true;
		}
		else if (bPaused)
		{
			bPaused = false;
			if (mButtonType == 1)
			{
				Application.Quit();
			}
		}
	}
}
