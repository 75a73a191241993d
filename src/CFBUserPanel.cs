/*
 * Displays one friend ranking row: rank badge, name, score, profile picture, and a heart button
 * with its cooldown. SetRankingInfo stores the entry and its list index, which SetRankingPoto and
 * the heart answer later use to reach the same entry in CGamePlayerMgr's login answer. The heart
 * flow goes from the popup on CFBRanking back to OnClickBtn_Heart, which posts a send request. The
 * answer updates the shared entry's leftTime and the auth token and redraws the button. A second
 * SetRankingInfo overload fills the player's own row from the my entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CFBUserPanel : MonoBehaviour
{
    /// <summary>
    /// Index into rankingList, -1 until SetRankingInfo runs.
    /// </summary>
    public int mIndex = -1;

    public Image mpNumImg;
    public Text mpNumText;
    public Image mpUserImg;
    public Text mpUserNickText;
    public Text mpScoreText;
    public Image mpBackGround;
    public Image mpLine;
    public Button mpHeartBtn;
    public Image mpHeartOff;
    public GameObject mpTimeObject;
    public Text mpTime;

    /// <summary>
    /// True only when SetRankingPoto used the local character sprite. CFBRanking shows or hides an
    /// existing row only when this is set.
    /// </summary>
    public bool mIsImg;
    public LoginResult.SnsRanking.RankingList mRankingList;

    private CFBRanking mpFBRanking;

    public void SetFBRanking(CFBRanking tpFBRanking)
    {
        mpFBRanking = tpFBRanking;
    }

    public void Create()
    {

    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void HeartSendPanelOpen()
    {
        SoundController.Sound.Click();
        // Hands over the list index so the ranking's popup can name this row and later call back
        // OnClickBtn_Heart.
        mpFBRanking.HeartSendPanelOpen(mIndex);       
    }
    // 하트보내기 버튼
    public void OnClickBtn_Heart()
    {
        OnRankingFidHpSendReq();
    }

    public void SetHeartCoolTime(int tTime)
    {
        // Integer-divides by 3600, then adds one. Example: 5400 gives 1, shown as 2; 100 gives 0,
        // shown as 1; 7200 gives 2, shown as 3.
        int mTime = tTime / 3600;
        mTime++;
        mpTime.text = mTime.ToString();
    }


    public void OnRankingFidHpSendReq()
    {
        Dictionary<string, string> formData = null;
        formData = new Dictionary<string, string>();

        RankingFidHpSendReq tReq = new RankingFidHpSendReq();

        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.method = "ranking.fid.hp.send";
        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        // The target is identified by the stored entry's fid, so SetRankingInfo must have run
        // first.
        tReq.fid = mRankingList.fid;

        string tJsonData = string.Empty;
        tJsonData = JsonUtility.ToJson(tReq);

        formData.Add("data", tJsonData);

        if (Application.version == "9.02")
        {
            formData.Add("version", Application.version);
        }

        // Posts to the client's stored API URL, and the reply arrives in OnRankingFidHpSendAns.
        CGameClient.GetInst().post(CGameClient.GetInst().mApiUrl, formData, this, OnRankingFidHpSendAns);
    }

    // 하트보내기 답변
    public void OnRankingFidHpSendAns(string tJsonString)
    {
        RankingFidHpSendAns tAns = JsonUtility.FromJson<RankingFidHpSendAns>(tJsonString);

        if (tAns.status == "ok")
        {
            // Writes the new cooldown back to the shared list, so a row rebuilt from it shows the
            // same state.
            CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList[mIndex].leftTime = tAns.result.leftTime;
            CGamePlayerMgr.GetInst().mLoginAns.auth = tAns.auth;
            // Zero or less means the heart can be sent again. Otherwise the button is greyed out
            // and the remaining time is shown.
            if (tAns.result.leftTime <= 0)
            {
                HeartOn();
                mpTimeObject.SetActive(false);
            }
            else
            {
                HeartOff();
                mpTimeObject.SetActive(true);
                SetHeartCoolTime(tAns.result.leftTime);
            }
        }
        else
        {
            Debug.Log(tAns.reason);
            CErrorMsgMold tMold = GameObject.Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tMold.SetErrorMsgHeartSend(tAns.reason, tAns.result);
        }
    }

    public void SetRankingInfo(LoginResult.SnsRanking.RankingList tRankingList,int tIndex)
    {
        mIndex = tIndex;
        mRankingList = tRankingList;

        // Ranks "1" to "3" are compared as strings and get a rank image named after the rank plus
        // "w" on the "1t" background. Other ranks show the rank as text on the "1f" background.
        if (tRankingList.rank.Equals("1"))
        {
            // The line is made active and then inactive in the same branch, so every rank ends
            // with it hidden.
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
            mpLine.gameObject.SetActive(false);
        }
        else if (tRankingList.rank.Equals("2"))
        {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
            mpLine.gameObject.SetActive(false);
        }
        else if (tRankingList.rank.Equals("3"))
        {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
            mpLine.gameObject.SetActive(false);
        }
        else
        {
            mpNumText.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(false);
            mpNumText.text = tRankingList.rank.ToString();
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1f");
            mpLine.gameObject.SetActive(false);
        }

        mpScoreText.text = tRankingList.score + "점";
        mpUserNickText.text = tRankingList.nickName;

        // The player's own row gets no heart button and no timer.
        if (CGamePlayerMgr.GetInst().mFBID == tRankingList.fid)
        {
            HeartBtnClose();
            mpTimeObject.SetActive(false);
        }
        else
        {
            HeartBtnOpen();
            if (tRankingList.leftTime <= 0)
            {
                HeartOn();
                mpTimeObject.SetActive(false);
            }
            else
            {
                HeartOff();
                mpTimeObject.SetActive(true);
                SetHeartCoolTime(tRankingList.leftTime);
            }
        }
    }

    public void HeartBtnOpen()
    {
        mpHeartBtn.gameObject.SetActive(true);
    }

    public void HeartBtnClose()
    {
        mpHeartBtn.gameObject.SetActive(false);
    }

    public void HeartOff()
    {
        mpHeartOff.gameObject.SetActive(true);
        // Disabling the Button component stops clicks while the button object stays visible under
        // the overlay.
        mpHeartBtn.enabled = false;
    }

    public void HeartOn()
    {
        mpHeartBtn.enabled = true;
        mpHeartOff.gameObject.SetActive(false);
    }
    public void SetRankingPoto()
    {
        // Reads the fid through mIndex, so SetRankingInfo with an index must come first.
        string tKey = CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList[mIndex].fid;
        
        // An fid missing from mDICFBurl leaves the picture and mIsImg unchanged.
        if (CGamePlayerMgr.GetInst().mDICFBurl.ContainsKey(tKey))
        {
            // "none" marks a friend without a picture URL, who gets the character sprite named by
            // selectedCharacterId instead.
            if (CGamePlayerMgr.GetInst().mDICFBurl[tKey] != "none")
            {
                mIsImg = false;
                CGameClient.GetInst().Img2(CGamePlayerMgr.GetInst().mDICFBurl[tKey], this, mpUserImg, this);
            }
            else
            {
                mIsImg = true;
                mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + mRankingList.selectedCharacterId);
            }
        }
    }

    /// <summary>
    /// Fills the player's own row. Unlike the list overload, it sets neither mIndex nor
    /// mRankingList and leaves the line and heart controls untouched.
    /// </summary>
    public void SetRankingInfo(LoginResult.SnsRanking.My tRankingList)
    {
        if (tRankingList.rank.Equals("1"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else if (tRankingList.rank.Equals("2"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else if (tRankingList.rank.Equals("3"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else
        {
            mpNumText.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(false);
            mpNumText.text = tRankingList.rank.ToString();
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1f");
        }

        mpScoreText.text = tRankingList.score + "점";
        mpUserNickText.text = tRankingList.nickName;

        // Uses the player's own picture URL, falling back to the character sprite when it is
        // "none".
        if (CGamePlayerMgr.GetInst().mFBmyUrl != "none")
        {
            CGameClient.GetInst().Img(CGamePlayerMgr.GetInst().mFBmyUrl, this, mpUserImg);
        }
        else
        {
            mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
        }
    }

    public void Destroy()
    {
        // The argument-taking call resolves to Unity's static Object.Destroy, removing the row's
        // whole GameObject.
        Destroy(gameObject);
    }
}
