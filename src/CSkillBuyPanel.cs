using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSkillBuyPanel : MonoBehaviour
{
    public CSkillBuyMold mpSkillBuyMold;
    private int mCount;
    public Text mpCount;
    public CSkill mpSkill;
    public Image mpSkillImg;

    public Text mpPriceText;

    public void SetPrice()
    {
        if (mpSkill != null)
        {
            mpPriceText.text = (mCount * mpSkill.mPrice).ToString();
        }
    }

    public void OnClickBtn_CountUp()
    {
        SoundController.Sound.TabButtonClick();
        if (mCount < 99)
        {
            mCount++;
            SetCountText(mCount);
            SetPrice();
        }
    }

    public void OnClickBtn_CountDown()
    {
        SoundController.Sound.TabButtonClick();
        if (mCount > 1)
        {
            mCount--;
            SetCountText(mCount);
            SetPrice();
        }
    }

    public void SetSkillBuyMold(CSkillBuyMold tpSkillBuyMold)
    {
        mpSkillBuyMold = tpSkillBuyMold;
    }

    public void SetCountText(int tCount)
    {
        mpCount.text = tCount.ToString();
    }

    public void SetItem(int tId)
    {
        mpSkill = CGamePlayerMgr.GetInst().mDICSkill[tId];

        if(tId < 2005)
        {
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
        }
        else if(CGamePlayerMgr.GetInst().mDICCharInfo[mpSkill.mCharacterId].slotCnt > 3)
        {
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/c" + mpSkill.mId);
        }
        else
        {
            mpSkillImg.sprite = Resources.Load<Sprite>("Images/Skill/" + mpSkill.mId);
        }

        Init();
    }

    public void Init()
    {
        mCount = 1;
        SetCountText(mCount);
        SetPrice();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        Init();
        gameObject.SetActive(false);
    }

    public void OnClickBtn_SkillBuy()
    {
        OnSkillBuyReq();
    }

    public void OnSkillBuyReq()
    {
        string uOriginalUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        //Http 통신
        Dictionary<string, string> vPostHeader = null;
        vPostHeader = new Dictionary<string, string>();

        //패킷 만들기
        SkillBuyReq tPacket = new SkillBuyReq();
        tPacket.method = "skill.buy";
        tPacket.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tPacket.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tPacket.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tPacket.id = mpSkill.mId;
        tPacket.cnt = mCount;
        string tResult = string.Empty;
        tResult = JsonUtility.ToJson(tPacket);

        vPostHeader.Add("data", tResult);
        if (Application.version == "9.02")
        {
            vPostHeader.Add("version", Application.version);
        }

        CGameClient.GetInst().post(uOriginalUrl, vPostHeader, this, OnSkillBuyAns);
    }

    public void OnSkillBuyAns(string tJsonString)
    {
        SkillBuyAns tSkillBuyAns = JsonUtility.FromJson<SkillBuyAns>(tJsonString);
        if (tSkillBuyAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tSkillBuyAns.auth;
            if (tSkillBuyAns.result.isCoin == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.coin = tSkillBuyAns.result.info.coin;
            }
            else if (tSkillBuyAns.result.isCashPoint == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = tSkillBuyAns.result.info.cashPoint;
            }
            CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = tSkillBuyAns.result.info.skill;
            CGamePlayerMgr.GetInst().CreateSkillDIC();
            mpSkillBuyMold.mpCharacterMold.mpMainManager.setMoney();
            mpSkillBuyMold.mpCharacterMold.mpSkillPanel.mpEquipSkillPanel.Refresh();
            mpSkillBuyMold.mpCharacterMold.mpSkillPanel.mpSelectedSkillPanel.Refresh();
            mpSkillBuyMold.mpCharacterMold.mpSkillPanel.mpSkillinven.Create();
            mpSkillBuyMold.Close();
#if UNITY_ANDROID
            SA.Analytics.Google.Manager.Client.SendEventHit("ItemShop", "Buy Skill", mpSkill.mId.ToString(), mCount, false);
#endif
        }
        else//에러시
        {
            CErrorMsgMold tpMold = GameObject.Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
            tpMold.SetErrorMsgSkillBuy(tSkillBuyAns.reason, tSkillBuyAns.result);
        }
    }
}
