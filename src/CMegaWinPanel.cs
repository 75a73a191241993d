/*
 * Fills the win panel with the new master's record and, when one exists, the previous master's
 * record. Each appears as a character sprite from Resources, a nickname, and a score with a Korean
 * points suffix. The manager activates the panel, then calls SetCurrentMaster before SetExMaster.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CMegaWinPanel : MonoBehaviour
{
    public Image cr_charImage;
    public Text cr_charNick;
    public Text cr_charScore;


    public Image ex_charImage;
    public Text ex_charNick;
    public Text ex_charScore;

    /// <summary>
    /// Placeholder object shown in place of the previous-master slot when the previous record's
    /// character id is null.
    /// </summary>
    public GameObject mpNoExMaster;

    public void SetResult_Win()
    {
        gameObject.SetActive(true);
    }

    public void SetCurrentMaster(GameSaveMegaStageAns.WinnerRecord winnerInfo)
    {
        StringBuilder cr_sb = new StringBuilder();

        cr_sb.Append("Images/Ranking/Char/");
        cr_sb.Append(winnerInfo.selectedCharacterId);
        cr_charImage.sprite = Resources.Load<Sprite>(cr_sb.ToString());
        cr_sb = null;

        cr_charNick.text = winnerInfo.nickName;

        cr_sb = new StringBuilder();

        cr_sb.Append(winnerInfo.score);
        cr_sb.Append(" 점");

        cr_charScore.text = cr_sb.ToString();
    }

    public void SetExMaster(GameSaveMegaStageAns.WinnerRecordPrev exWinnerInfo)
    {
        // A null character id is taken to mean there was no previous master. The ex slot's image
        // and texts are then left untouched and only mpNoExMaster is shown.
        if(exWinnerInfo.selectedCharacterId == null)
        {
            mpNoExMaster.SetActive(true);
        }

        else
        {
            // Hidden again here so that a panel reused after a no-previous-master result does not
            // keep showing the placeholder.
            mpNoExMaster.SetActive(false);

            StringBuilder ex_sb = new StringBuilder();

            ex_sb.Append("Images/Ranking/Char/");
            ex_sb.Append(exWinnerInfo.selectedCharacterId);
            ex_charImage.sprite = Resources.Load<Sprite>(ex_sb.ToString());
            ex_sb = null;

            ex_charNick.text = exWinnerInfo.nickName;

            ex_sb = new StringBuilder();

            ex_sb.Append(exWinnerInfo.score);
            ex_sb.Append(" 점");

            ex_charScore.text = ex_sb.ToString();
        }
    }
}
