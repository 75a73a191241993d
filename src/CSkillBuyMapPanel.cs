/*
 * Skill purchase dialog. SetItem loads a skill from the player's skill dictionary, sets its icon
 * and resets the count to 1, and the count buttons then move the count between 1 and 99 while the
 * price updates. Buy posts a "skill.buy" request. The answer updates the player's auth, currency
 * and skill list, refreshes the shop money and the popup's skill slots, and closes the dialog.
 * SetSkillBuyMapMold must have run before an answer arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SA.Analytics.Google;

public class CSkillBuyMapPanel : CMold
{
    int mCount;
    public Text mpCount;
    public CSkill mpSkill;
    public Image mpSkillImg;
    public Text mpPriceText;

    CSkillBuyMapMold mpSkillBuyMapMold;

    public void MapSkillBuyCancel()
    {
        SoundController.Sound.Click();
    }

    public void SetSkillBuyMapMold(CSkillBuyMapMold tpSkillBuyMapMold)
    {
        mpSkillBuyMapMold = tpSkillBuyMapMold;
    }

    // 가격초기화
    public void SetPrice()
    {
        if (mpSkill != null)
        {
            // The total price is count times unit price: 3 of a skill priced 150 shows 450.
            mpPriceText.text = (mCount * mpSkill.mPrice).ToString();
        }
    }

    //카운트 버튼 +1
    public void OnClickBtn_CountUp()
    {
        SoundController.Sound.TabButtonClick();
        // 99 is the ceiling; a press at 99 only plays the sound.
        if (mCount < 99)
        {
            mCount = mCount + 1;
            SetCountText(mCount);
            SetPrice();
        }
    }

    //카운트 버튼 -1
    public void OnClickBtn_CountDown()
    {
        SoundController.Sound.TabButtonClick();
        // The count never drops below 1.
        if (mCount > 1)
        {
            mCount = mCount - 1;
            SetCountText(mCount);
            SetPrice();
        }
    }

    //카운트 셋
    public void SetCountText(int tCount)
    {
        mpCount.text = tCount.ToString();
    }


    // 스킬 넣기
    public void SetItem(int tId)
    {
        mpSkill = CGamePlayerMgr.GetInst().mDICSkill[tId];
        // Same icon rule as the equipped slot: ids above 2004 use the "c" icon when the character
        // has more than 3 slots.
        if (mpSkill.mId > 2004)
        {
            if (CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
            {
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
            }
            else
                mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
        }
        else
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);

        // Init resets the count to 1 and prices it, so every newly set item starts at one unit.
        Init();
    }

    // 초기화
    public void Init()
    {
        mCount = 1;
        SetCountText(mCount);
        SetPrice();
    }

    // 구매
    public void OnClickBtn_Buy()
    {
        OnSkillBuyReq();
    }

    // 구매 요청
    public void OnSkillBuyReq()
    {
        SoundController.Sound.Click();
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tHeaders = null;
        tHeaders = new Dictionary<string, string>();

        // C# 오브젝트에 파라메타를 넣는다
        SkillBuyReq tSkillBuyReq = new SkillBuyReq();
        tSkillBuyReq.method = "skill.buy";
        tSkillBuyReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tSkillBuyReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tSkillBuyReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tSkillBuyReq.id = mpSkill.mId;
        tSkillBuyReq.cnt = mCount;

        // C# 오브젝트를 JsonString으로 변환한다.
        string tJsonString = string.Empty;
        // The whole request object is serialised with JsonUtility and sent as the single "data"
        // field.
        tJsonString = JsonUtility.ToJson(tSkillBuyReq);

        // 보낼 데이터에 Json 포멧 규약을 추가한다. (key=value)
        tHeaders.Add("data", tJsonString);

        // The version field is added only when the app version equals that exact string.
        if (Application.version == "9.02")
        {
            tHeaders.Add("version", Application.version);
        }
        // 보낸다.
        CGameClient.GetInst().post(tURL, tHeaders, this, OnSkillBuyAns);
    }

    // 구매 답
    public void OnSkillBuyAns(string tJsonString)
    {
        // 받은 데이터는 C# 오브젝트로 변환한다.
        SkillBuyAns tSkillBuyAns = JsonUtility.FromJson<SkillBuyAns>(tJsonString);

        // 정상 처리 상태 확인
        if (tSkillBuyAns.status == "ok")
        {
            // The auth token from every ok answer replaces the stored one, so later requests carry
            // it.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tSkillBuyAns.auth;

            // 현재 인포 갱신
            if (tSkillBuyAns.result.isCoin == 1)
            {
                // isCoin is checked first, so only one currency is copied even if both flags are
                // 1.
                CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = tSkillBuyAns.result.info.coin;
            } else if (tSkillBuyAns.result.isCashPoint == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = tSkillBuyAns.result.info.cashPoint;
            }

            CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = tSkillBuyAns.result.info.skill;

            // CreateSkillDIC runs after the skill list is replaced and before the slots are
            // refreshed, which read counts from mDICSkill.
            CGamePlayerMgr.GetInst().CreateSkillDIC();

            mpSkillBuyMapMold.mpMapInfoPopUpMold.mpMapSelectScene.mpShopMold.setMoney();
            mpSkillBuyMapMold.mpMapInfoPopUpMold.MapInfoPopUp.mpMapInfoSkill.Refresh();

            mpSkillBuyMapMold.Close();
            // 구매 성공
            Manager.Client.SendEventHit("ItemShop", "Buy Skill", mpSkill.mId.ToString(), mCount, false);
        }
        else // 정상 처리 아님
        {
            // Any status other than ok shows an error popup with the server's reason and result,
            // and leaves player data unchanged.
            CErrorMsgMold tErrorMsg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tErrorMsg.SetErrorMsgSkillBuy(tSkillBuyAns.reason, tSkillBuyAns.result);
        }
    }
}
