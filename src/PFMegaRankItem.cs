/*
 * Fills one row of the mega stage ranking UI from server data. SetRankData and SetMyRankData take
 * a ranking row plus the stage's prize pair, load the character portrait and the rank badge from
 * Resources, and show a badge image for ranks 1 to 3 or the rank number as text otherwise. Only
 * rank 1 shows the reward group, through SetReward, which asks CGameClient to fetch each prize
 * image into its Image. The two SetSelectedPlanetWinnerInfo overloads reuse the row for a planet's
 * winner or for a planet without one, and they remember the area so Click_OpenMegaStageInfo can
 * open that planet's stage panel.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PFMegaRankItem : MonoBehaviour
{
    public Text mpRankNum_Text;
    public Image mpRankNum_Image;
    public Image mpCharImage;
    public Text mpCharNick;
    public Text mpCharScore;
    public GameObject mpMasterMark;
    public GameObject mpRewardGroup;
    public Image mpRewardItem_1;
    public Text mpRewardItem_1_Text;
    public Image mpRewardItem_2;
    public Text mpRewardItem_2_Text;

    public Image mpMasterInfo_PlanetName;
    public Text mpNoMaster;

    public MegaNoMasterRewardMold rewardMold;

    /// <summary>
    /// Area counting from 1, set only by the SetSelectedPlanetWinnerInfo overloads; at 0,
    /// Click_OpenMegaStageInfo does nothing.
    /// </summary>
    public int thisArea = 0;

    /// <summary>
    /// Index 1 marks the logged-in player; SetMyRankData uses index 0 in every other case.
    /// </summary>
    public Sprite[] masterMarks;

    public void SetRankData(GetMegaStageRankAns.RankingList tpRankItemList, GetStageMegaAns.EventStage.UrlPrize urlprize)
    {
        // The reward group is hidden at the start of each call and only rank 1 turns it on again,
        // so a reused row does not keep an earlier reward.
        mpRewardGroup.SetActive(false);
        StringBuilder tpSampleoXX = new StringBuilder();
        tpSampleoXX.Append("Images/Ranking/Char/");
        // The portrait path is the folder plus the numeric id; for example, id 1002 gives
        // Images/Ranking/Char/1002. Resources.Load returns null when no sprite exists at that
        // path, and the Image is then left with no sprite.
        tpSampleoXX.Append(tpRankItemList.selectedCharacterId);
        mpCharImage.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
        tpSampleoXX = null;
        mpCharNick.text = tpRankItemList.nickName;
        mpCharScore.text = tpRankItemList.score;

        int rank = tpRankItemList.rank;
        if (rank == 1)
        {
            mpRankNum_Text.gameObject.SetActive(false);
            mpRankNum_Image.gameObject.SetActive(true);
            tpSampleoXX = new StringBuilder();
            tpSampleoXX.Append("Images/Ranking/1w");
            mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
            tpSampleoXX = null;

            mpMasterMark.SetActive(true);
            // At rank 1 the mark stays only if the row's nickname equals the logged-in player's;
            // otherwise it is hidden again, so another player's first place shows no mark.
            if (tpRankItemList.nickName == CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName)
            {
                mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[1];
            }
            else
            {
                mpMasterMark.SetActive(false);
            }

            mpRewardGroup.SetActive(true);
            SetReward(urlprize.urlPrize1, urlprize.urlPrizeTxt1, urlprize.urlPrize2, urlprize.urlPrizeTxt2);
        }
        else if (rank < 1)
        {
            mpRankNum_Text.gameObject.SetActive(true);
            mpRankNum_Image.gameObject.SetActive(false);
            mpRankNum_Text.text = "순위없음";

            mpMasterMark.SetActive(false);
        }
        else if (rank == 2)
        {
            mpRankNum_Text.gameObject.SetActive(false);
            mpRankNum_Image.gameObject.SetActive(true);

            tpSampleoXX = new StringBuilder();
            tpSampleoXX.Append("Images/Ranking/2w");
            mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
            tpSampleoXX = null;
        }
        else if (rank == 3)
        {
            mpRankNum_Text.gameObject.SetActive(false);
            mpRankNum_Image.gameObject.SetActive(true);

            tpSampleoXX = new StringBuilder();
            tpSampleoXX.Append("Images/Ranking/3w");
            mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
            tpSampleoXX = null;
        }
        else
        {
            mpRankNum_Text.gameObject.SetActive(true);
            mpRankNum_Image.gameObject.SetActive(false);
            // Rank 4 and above show the plain number; for example, 27 becomes "27".
            mpRankNum_Text.text = rank.ToString();

            mpMasterMark.SetActive(false);
        }
    }

    /// <summary>
    /// Follows the same layout as SetRankData, but the mark is shown in every branch. It uses
    /// masterMarks[1] only when first place is held under the player's own nickname, and
    /// masterMarks[0] in every other case.
    /// </summary>
    public void SetMyRankData(GetMegaStageRankAns.MyRanking tpMyRanking, GetStageMegaAns.EventStage.UrlPrize urlprize)
    {
        mpRewardGroup.SetActive(false);
        StringBuilder tpSampleoXX = new StringBuilder();
        tpSampleoXX.Append("Images/Ranking/Char/");
        tpSampleoXX.Append(tpMyRanking.selectedCharacterId);
        mpCharImage.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
        tpSampleoXX = null;
        mpCharNick.text = tpMyRanking.nickName;
        mpCharScore.text = tpMyRanking.score;

        int rank = tpMyRanking.rank;
        if (rank == 1)
        {
            mpRankNum_Text.gameObject.SetActive(false);
            mpRankNum_Image.gameObject.SetActive(true);
            tpSampleoXX = new StringBuilder();
            tpSampleoXX.Append("Images/Ranking/1w");
            mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
            tpSampleoXX = null;

            mpMasterMark.SetActive(true);
            if (tpMyRanking.nickName == CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName)
            {
                mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[1];
            }
            else
            {
                mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[0];
            }

            mpRewardGroup.SetActive(true);
            SetReward(urlprize.urlPrize1, urlprize.urlPrizeTxt1, urlprize.urlPrize2, urlprize.urlPrizeTxt2);
        }
        else if (rank < 1)
        {
            mpRankNum_Text.gameObject.SetActive(true);
            mpRankNum_Image.gameObject.SetActive(false);
            mpRankNum_Text.text = "순위없음";

            mpMasterMark.SetActive(true);
            mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[0];
        }
        else if (rank == 2)
        {
            mpRankNum_Text.gameObject.SetActive(false);
            mpRankNum_Image.gameObject.SetActive(true);

            tpSampleoXX = new StringBuilder();
            tpSampleoXX.Append("Images/Ranking/2w");
            mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
            tpSampleoXX = null;

            mpMasterMark.SetActive(true);
            mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[0];
        }
        else if (rank == 3)
        {
            mpRankNum_Text.gameObject.SetActive(false);
            mpRankNum_Image.gameObject.SetActive(true);

            tpSampleoXX = new StringBuilder();
            tpSampleoXX.Append("Images/Ranking/3w");
            mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
            tpSampleoXX = null;

            mpMasterMark.SetActive(true);
            mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[0];
        }
        else
        {
            mpRankNum_Text.gameObject.SetActive(true);
            mpRankNum_Image.gameObject.SetActive(false);
            mpRankNum_Text.text = rank.ToString();

            mpMasterMark.SetActive(true);
            mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[0];
        }
    }

    /// <summary>
    /// 행성으로 접근해서 우승자 정보 보여줄때
    /// </summary>
    public void SetSelectedPlanetWinnerInfo(int charid,int isDralelor,string nick,string score,int area)
    {
        mpNoMaster.gameObject.SetActive(false);

        // Shows the badge and portrait objects that the no-winner overload hides.
        mpRankNum_Image.gameObject.SetActive(true);
        mpCharImage.gameObject.SetActive(true);
        // Area counts from 1: area 3 picks mpPlanetsSprite[2], so area must be at least 1.
        mpMasterInfo_PlanetName.sprite = CMegaDralelorStageManager.megaStageManager.mpPlanetsSprite[area - 1];
        thisArea = area;

        // character image
        StringBuilder tpSampleoXX = new StringBuilder();
        tpSampleoXX.Append("Images/Ranking/Char/");
        tpSampleoXX.Append(charid);

        mpCharImage.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
        tpSampleoXX = null;

        //rank ImageSetting
        tpSampleoXX = new StringBuilder();
        tpSampleoXX.Append("Images/Ranking/1w");
        // The badge is always the first-place image, because this row shows a planet's winner.
        mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
        tpSampleoXX = null;

        //masterMark activeSetting
        mpMasterMark.SetActive(true);
        // Only a win held by the logged-in player keeps the mark; otherwise it is hidden.
        if (nick == CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName)
        {
            mpMasterMark.GetComponent<UnityEngine.UI.Image>().sprite = masterMarks[1];
        }
        else
        {
            mpMasterMark.SetActive(false);
        }

        // textinsert
        mpCharNick.text = nick;
        mpCharScore.text = score;

    }

    public void SetReward(string url1,string name1,string url2,string name2)
    {
        // url2 is tested first. A non-empty url2 selects the two-item branch even when url1 is
        // empty. When only url1 is present, item 2 is hidden and item 1 keeps whatever active
        // state it already had. With neither url, the group and both items are hidden.
        if (url2 != string.Empty)
        {
            mpRewardGroup.SetActive(true);
            mpRewardItem_1.gameObject.SetActive(true);
            mpRewardItem_2.gameObject.SetActive(true);
            // Passes this component and the Image that should receive the downloaded picture.
            CGameClient.GetInst().EventItemImg(url1, this, mpRewardItem_1);
            CGameClient.GetInst().EventItemImg(url2, this, mpRewardItem_2);
            mpRewardItem_1_Text.text = name1;
            mpRewardItem_2_Text.text = name2;
        }
        else if (url1 != string.Empty)
        {
            mpRewardGroup.SetActive(true);
            mpRewardItem_2.gameObject.SetActive(false);
            CGameClient.GetInst().EventItemImg(url1, this, mpRewardItem_1);
            mpRewardItem_1_Text.text = name1;
        }
        else
        {
            mpRewardGroup.SetActive(false);
            mpRewardItem_1.gameObject.SetActive(false);
            mpRewardItem_2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 행성으로접근, 우승X
    /// </summary>
    public void SetSelectedPlanetWinnerInfo(bool t, int area, string url1, string url1_txt, string url2, string url2_txt)
    {
        // Hides the portrait and the badge, although sprites are still assigned below: portrait id
        // 1002 and the first-place badge.
        mpRankNum_Image.gameObject.SetActive(false);
        mpCharImage.gameObject.SetActive(false);

        // t decides only whether the reward group shows.
        if (!t)
        {
            mpRewardGroup.SetActive(false);
        }
        else
        {
            mpRewardGroup.SetActive(true);
        }

        // Same lookup as the winner overload: area 1 uses mpPlanetsSprite[0].
        mpMasterInfo_PlanetName.sprite = CMegaDralelorStageManager.megaStageManager.mpPlanetsSprite[area - 1];

        thisArea = area;

        // character image
        StringBuilder tpSampleoXX = new StringBuilder();
        tpSampleoXX.Append("Images/Ranking/Char/");
        tpSampleoXX.Append(1002);
        mpCharImage.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
        tpSampleoXX = null;

        //rank ImageSetting
        tpSampleoXX = new StringBuilder();
        tpSampleoXX.Append("Images/Ranking/1w");
        mpRankNum_Image.sprite = Resources.Load<Sprite>(tpSampleoXX.ToString());
        tpSampleoXX = null;

        //masterMark activeSetting
        mpMasterMark.SetActive(false);
        mpNoMaster.gameObject.SetActive(true);
        // Prizes for a planet without a winner go through rewardMold rather than SetReward, which
        // takes its arguments in the order url1, url2, url1_txt, url2_txt.
        rewardMold.gameObject.SetActive(true);
        rewardMold.SetUrlPrize(url1, url2, url1_txt, url2_txt);
        // textinsert
        mpCharNick.text = string.Empty;
        mpCharScore.text = string.Empty;

    }
    /// <summary>
    /// 행성아래 메가 우승자출력 랭크버튼 기능
    /// </summary>
    public void Click_OpenMegaStageInfo()
    {
        // Rows filled by SetRankData or SetMyRankData never set thisArea, so clicking them does
        // nothing unless an earlier planet call set it.
        if (thisArea > 0)
        {
            CMegaDralelorStageManager.megaStageManager.mpPlanetStagePanel.SetStageInfo(thisArea);
        }
    }

    public void Destroy()
    {
        // Destroys the whole row GameObject, not just this component; Unity removes it at the end
        // of the current frame.
        GameObject.Destroy(this.gameObject);
    }
    public void ClickSound()
    {
        SoundController.Sound.Click();
    }
}
