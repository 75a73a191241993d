/*
 * Fills one event-ranking row from a server ranking entry: nickname, score with a unit suffix,
 * character portrait loaded from Resources by character id, and rank. Ranks 1 to 3 show a rank
 * sprite and every other rank shows its number as text. The overloads taking RankingList fill
 * other players' rows. The overloads taking My fill the player's own row and can switch it to a
 * no-score view. The _Time variants differ only in the suffix they append.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CPFEventRank : CMold
{
    public Text mpNickText;
    public Image mpUserImg;
    public Text mpScoreText;
    public Image mpRankImg;
    public Text mpRankText;
    /// <summary>
    /// Shown in place of the nickname and rank when the player's own score is zero.
    /// </summary>
    public Image mpNoscore;
    public void SetRank(RankingMyEventStageAns.RankingList tRankingList)
    {
        mpNickText.text = tRankingList.nickName;
        StringBuilder _StringBuilder = new StringBuilder();
        // The score is appended as the server sent it, followed by the points suffix, so 1500
        // reads "1500 점".
        _StringBuilder.Append(tRankingList.score);
        _StringBuilder.Append(" 점");
        mpScoreText.text = _StringBuilder.ToString();
        // The path is the folder plus the character id, so id 3 loads Images/Ranking/Char/3; an
        // asset that is not found leaves a null sprite.
        mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
        // Only ranks 1, 2 and 3 use an image, so rank 2 loads Images/Ranking/2w; rank 0, negative
        // ranks and ranks above 3 take the text branch.
        if (tRankingList.rank > 0 && tRankingList.rank < 4)
        {
            mpRankImg.gameObject.SetActive(true);
            mpRankText.gameObject.SetActive(false);
            mpRankImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
        }
        else
        {
            mpRankImg.gameObject.SetActive(false);
            mpRankText.gameObject.SetActive(true);
            mpRankText.text = tRankingList.rank.ToString();
        }
    }
    public void SetRank_Time(RankingMyEventStageAns.RankingList tRankingList)
    {
        mpNickText.text = tRankingList.nickName;
        StringBuilder _StringBuilder = new StringBuilder();
        _StringBuilder.Append(tRankingList.score);
        // Same steps as SetRank except for the seconds suffix, so 12.5 reads "12.5 초".
        _StringBuilder.Append(" 초");
        mpScoreText.text = _StringBuilder.ToString();
        mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
        if (tRankingList.rank > 0 && tRankingList.rank < 4)
        {
            mpRankImg.gameObject.SetActive(true);
            mpRankText.gameObject.SetActive(false);
            mpRankImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
        }
        else
        {
            mpRankImg.gameObject.SetActive(false);
            mpRankText.gameObject.SetActive(true);
            mpRankText.text = tRankingList.rank.ToString();
        }
    }
    public void SetRank(RankingMyEventStageAns.My tRankingList)
    {
        // The score is compared as text, so only the exact strings "0" and "0.000000" count as no
        // score.
        if (tRankingList.score != "0" && tRankingList.score != "0.000000")
        {
            mpNoscore.gameObject.SetActive(false);
            mpNickText.gameObject.SetActive(true);

            mpNickText.text = tRankingList.nickName;
            StringBuilder _StringBuilder = new StringBuilder();
            _StringBuilder.Append(tRankingList.score);
            _StringBuilder.Append(" 점");
            mpScoreText.text = _StringBuilder.ToString();
            mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
            if (tRankingList.rank > 0 && tRankingList.rank < 4)
            {
                mpRankImg.gameObject.SetActive(true);
                mpRankText.gameObject.SetActive(false);
                mpRankImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            }
            else
            {
                mpRankImg.gameObject.SetActive(false);
                mpRankText.gameObject.SetActive(true);
                mpRankText.text = tRankingList.rank.ToString();
            }
        }
        else
        {
            // This branch hides the nickname and rank, but mpScoreText and the portrait keep
            // whatever they last showed.
            mpNickText.gameObject.SetActive(false);
            mpRankImg.gameObject.SetActive(false);
            mpRankText.gameObject.SetActive(false);
            mpNoscore.gameObject.SetActive(true);
        }
    }
    public void SetRank_Time(RankingMyEventStageAns.My tRankingList)
    {
        // Same zero check as the My overload of SetRank; only the suffix differs.
        if (tRankingList.score != "0" && tRankingList.score != "0.000000")
        {
            mpNoscore.gameObject.SetActive(false);
            mpNickText.gameObject.SetActive(true);
            mpNickText.text = tRankingList.nickName;
            StringBuilder _StringBuilder = new StringBuilder();
            _StringBuilder.Append(tRankingList.score);
            _StringBuilder.Append(" 초");
            mpScoreText.text = _StringBuilder.ToString();
            mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
            if (tRankingList.rank > 0 && tRankingList.rank < 4)
            {
                mpRankImg.gameObject.SetActive(true);
                mpRankText.gameObject.SetActive(false);
                mpRankImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            }
            else
            {
                mpRankImg.gameObject.SetActive(false);
                mpRankText.gameObject.SetActive(true);
                mpRankText.text = tRankingList.rank.ToString();
            }
        }
        else
        {
            mpNickText.gameObject.SetActive(false);
            mpRankImg.gameObject.SetActive(false);
            mpRankText.gameObject.SetActive(false);
            mpNoscore.gameObject.SetActive(true);
        }
    }
    public void Destroy()
    {
        // Passing gameObject removes the whole row, not just this component.
        Destroy(this.gameObject);
    }

}
