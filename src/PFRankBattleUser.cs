/*
 * Fills one row of the ranking list, from either a list entry or the player's own entry. Both
 * public setters pass the same fields to SetRank and SetUser, which load each sprite from
 * Resources by a path built from the value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// One row of the rank-battle list (Prefabs/PFRankBattleUser), or the player's own row. Laid out
/// like CInviteRankUSer: ranks 1 to 3 show a medal, the others their number; the grade badge is
/// Images/Ranking/bigrank&lt;grade&gt;.
/// </summary>
public class PFRankBattleUser : MonoBehaviour {

    public Image mpNumImg;
    public Text mpNumText;
    public Image mpUserImg;
    public Text mpUserNickText;
    public Text mpScoreText;
    public Image mpGradeImg;
    public Image mpBackGround;

    public void SetRankUser(RankBattleStageAns.RankingList tRankingList)
    {
        SetRank(tRankingList.rank);
        SetUser(tRankingList.selectedCharacterId, tRankingList.nickName, tRankingList.score, tRankingList.grade);
    }

    public void SetRankMy(RankBattleStageAns.My tMy)
    {
        SetRank(tMy.rank);
        SetUser(tMy.selectedCharacterId, tMy.nickName, tMy.score, tMy.grade);
    }

    void SetRank(int tRank)
    {
        // Ranks 1 to 3 show the medal sprite "<rank>w" on background 1t. Any other rank, zero or
        // negative included, shows its number on background 1f.
        if (tRank >= 1 && tRank <= 3)
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else
        {
            mpNumText.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(false);
            mpNumText.text = "" + tRank;
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1f");
        }
    }

    void SetUser(int tCharId, string tNickName, string tScore, int tGrade)
    {
        // For example, character id 12 loads "Images/Ranking/Char/12".
        StringBuilder strb = new StringBuilder("Images/Ranking/Char/");
        strb.Append(tCharId);
        mpUserImg.sprite = Resources.Load<Sprite>(strb.ToString());

        StringBuilder tGradePath = new StringBuilder("Images/Ranking/bigrank");
        tGradePath.Append(tGrade);
        mpGradeImg.sprite = Resources.Load<Sprite>(tGradePath.ToString());

        mpUserNickText.text = tNickName;
        mpScoreText.text = tScore + "점";
    }

    public void Destroy()
    {
        // This call goes to UnityEngine.Object.Destroy, chosen by its argument, not back to this
        // method, so it removes the row's whole GameObject.
        Destroy(gameObject);
    }
}
