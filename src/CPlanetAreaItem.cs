/*
 * Holds one area's prize and winner data, which CMegaDralelorStageManager fills in from the
 * winner-list answer, and passes it to a PFMegaRankItem when the area's master info is opened.
 * Btn_PlanetStage opens the CPlanetStagePanel for this area instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPlanetAreaItem : MonoBehaviour
{
    public CPlanetStagePanel mpPlanetStagePanel;
    public GameObject mpWinnerCheck;

    public PFMegaRankItem mpWinnerInfo;
    
    public MegaAreaPrizePanel prizePanel;

    public int thisArea = 0;
    int thisCharid = 0;
    int thisIsDralelor = 0;
    string thisNickName = "";
    string thisScore = "";

    public bool hasWinner = false;
    public bool isLock = true;

    /// <summary>
    /// Written by both SetPlanetPrize and SetWinnerRewardInfo, so the later call decides the
    /// values.
    /// </summary>
    public string rewardUrl1 = "";
    public string rewardUrl2 = "";
    public string rewardUrl1_txt = "";
    public string rewardUrl2_txt = "";

    public void SetPlanetPrize(string url1, string url1_txt, string url2, string url2_txt)
    {
        rewardUrl1 = url1;
        rewardUrl2 = url2;
        rewardUrl1_txt = url1_txt;
        rewardUrl2_txt = url2_txt;
        // The panel is activated before it receives its URLs.
        prizePanel.gameObject.SetActive(true);

        prizePanel.SetUrlPrize(url1, url2, url1_txt, url2_txt);
    }

    public void SetLock(bool islock)
    {

    }

    public void Btn_PlanetStage()
    {
        mpPlanetStagePanel.SetStageInfo(thisArea);
    }

    /// <summary>
    /// Setting the winner data also sets hasWinner, so Click_MasterInfo shows this winner.
    /// </summary>
    public void SetWinnerInfo(int charid, int isDralelor, string nick, string score)
    {
        hasWinner = true;
        thisCharid = charid;
        thisIsDralelor = isDralelor;
        thisNickName = nick;
        thisScore = score;
    }
    public void SetWinnerRewardInfo(string url1, string name1, string url2, string name2)
    {
        rewardUrl1 = url1;
        rewardUrl2 = url2;
        rewardUrl1_txt = name1;
        rewardUrl2_txt = name2;
    }
    /// <summary>
    /// Clears hasWinner whatever the argument is; the stored winner fields stay as they were.
    /// </summary>
    public void SetWinnerInfo(bool t)
    {
        hasWinner = false;
    }

    /// <summary>
    /// hasWinner picks the PFMegaRankItem call: with a winner, the winner data and rewards are sent
    /// separately; without one, only the area and the rewards are passed.
    /// </summary>
    public void Click_MasterInfo()
    {
        if (hasWinner)
        {
            mpWinnerInfo.SetSelectedPlanetWinnerInfo(thisCharid, thisIsDralelor, thisNickName, thisScore, thisArea);
            mpWinnerInfo.SetReward(rewardUrl1, rewardUrl1_txt, rewardUrl2, rewardUrl2_txt);
        }
        else
        {
            mpWinnerInfo.SetSelectedPlanetWinnerInfo(false, thisArea, rewardUrl1, rewardUrl1_txt, rewardUrl2, rewardUrl2_txt);
        }
    }

    public void ClickSound()
    {
        SoundController.Sound.Click();
    }
}
