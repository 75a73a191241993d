/*
 * Fills one ranking row from either a list entry or the player's own entry, using two overloads
 * with the same logic. Ranks "1" to "3" show an image badge and a shared background, while any
 * other rank shows its number as text with a different background. Score, nickname and character
 * image are set the same way for every rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUserPanel : MonoBehaviour {

    public Image mpNumImg;
    public Text mpNumText;
    public Image mpUserImg;
    public Text mpUserNickText;
    public Text mpScoreText;
    public Image mpBackGround;
    public Image mpLine;


	public void Create()
    {

    }

    public void Open()
    {

    }

    public void Close()
    {

    }

    /// <summary>
    /// For rank "2" the badge loads Images/Ranking/2w. Ranks 1 to 3 all use background 1t, and the
    /// others use 1f. Resources.Load returns null for a missing path, which clears the sprite.
    /// </summary>
    public void SetRankingInfo(RankingMyAns.Result.RankingList tRankingList)
    {
        if (tRankingList.rank.Equals("1"))
        {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1t");
            // mpLine ends hidden in every branch of this overload.
            mpLine.gameObject.SetActive(false);
        }
        else if (tRankingList.rank.Equals("2"))
        {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1t");
            mpLine.gameObject.SetActive(false);
        }
        else if (tRankingList.rank.Equals("3"))
        {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1t");
            mpLine.gameObject.SetActive(false);
        }
        else
        {
            // A rank other than the three strings hides the badge image and shows the rank as text
            // instead.
            mpNumText.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(false);
            mpNumText.text = tRankingList.rank + "";
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1f");
            mpLine.gameObject.SetActive(false);
        }

        // The score gets the 점 suffix. The character sprite path is Images/Ranking/Char/ followed
        // by selectedCharacterId.
        mpScoreText.text = tRankingList.score + "점";
        mpUserNickText.text = tRankingList.nickName;
        mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
    }

    /// <summary>
    /// Same as the list overload, except that mpLine is never touched and so keeps its previous
    /// state.
    /// </summary>
    public void SetRankingInfo(RankingMyAns.Result.My tRankingList)
    {
        if (tRankingList.rank.Equals("1"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1t");

        }
        else if (tRankingList.rank.Equals("2"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1t");
        }
        else if (tRankingList.rank.Equals("3"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1t");
        }
        else
        {
            mpNumText.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(false);
            mpNumText.text = tRankingList.rank + "";
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/" + "1f");

        }

        mpScoreText.text = tRankingList.score + "점";
        mpUserNickText.text = tRankingList.nickName;
        mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
    }


    /// <summary>
    /// Because of its argument, this call resolves to Unity's static Object.Destroy rather than to
    /// this method, so the whole row GameObject is destroyed.
    /// </summary>
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
