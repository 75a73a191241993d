/*
 * Fills the panel for a new record, with the new winner's record in the current slot and the
 * previous winner's record in the ex slot. Each slot loads its sprite from Images/Ranking/Char/
 * plus the character id, and appends a Korean points suffix to the score string. For example,
 * score 1500 is shown as 1500 점.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CMegaWinRecordPanel : MonoBehaviour {

    public Image cr_charImage;
    public Text cr_charNick;
    public Text cr_charScore;


    public Image ex_charImage;
    public Text ex_charNick;
    public Text ex_charScore;

    public void SetResult_WinRecord()
    {
        gameObject.SetActive(true);
    }
    public void SetNewScoreInfo(GameSaveMegaStageAns.WinnerRecord winnerRecord)
    {
        StringBuilder cr_sb = new StringBuilder();

        cr_sb.Append("Images/Ranking/Char/");
        cr_sb.Append(winnerRecord.selectedCharacterId);
        cr_charImage.sprite = Resources.Load<Sprite>(cr_sb.ToString());
        cr_sb = null;

        cr_charNick.text = winnerRecord.nickName;

        cr_sb = new StringBuilder();

        cr_sb.Append(winnerRecord.score);
        cr_sb.Append(" 점");

        cr_charScore.text = cr_sb.ToString();
    }

    /// <summary>
    /// Appending a null id adds nothing, so with no previous character id the load path is just the
    /// folder name.
    /// </summary>
    public void SetExScoreInfo(GameSaveMegaStageAns.WinnerRecordPrev winnerRecordPrev)
    {
        StringBuilder ex_sb = new StringBuilder();

        ex_sb.Append("Images/Ranking/Char/");
        ex_sb.Append(winnerRecordPrev.selectedCharacterId);
        ex_charImage.sprite = Resources.Load<Sprite>(ex_sb.ToString());
        ex_sb = null;

        ex_charNick.text = winnerRecordPrev.nickName;


        ex_sb = new StringBuilder();

        ex_sb.Append(winnerRecordPrev.score);
        ex_sb.Append(" 점");

        ex_charScore.text = ex_sb.ToString();
    }
}
