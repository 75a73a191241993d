/*
 * Fills the panel shown when the player keeps the mega-stage title. It has a current slot and a
 * previous slot, each given a character sprite loaded from Resources by id, a nickname, and a
 * score text with a Korean points suffix. The current slot takes a WinnerRecord from the server
 * answer, while the other slot takes plain strings.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CMegaWinKeepPanel : MonoBehaviour {

    public Image cr_charImage;
    public Text cr_charNick;
    public Text cr_charScore;


    public Image ex_charImage;
    public Text ex_charNick;
    public Text ex_charScore;


    public void SetResult_WinKeep()
    {
        gameObject.SetActive(true);
    }

    public void SetCurrentScoreInfo(GameSaveMegaStageAns.WinnerRecord currentRecord)
    {
        StringBuilder cr_sb = new StringBuilder();

        cr_sb.Append("Images/Ranking/Char/");
        cr_sb.Append(currentRecord.selectedCharacterId);
        cr_charImage.sprite = Resources.Load<Sprite>(cr_sb.ToString());
        cr_sb = null;

        cr_charNick.text = currentRecord.nickName;

        cr_sb = new StringBuilder();

        cr_sb.Append(currentRecord.score);
        cr_sb.Append(" 점");

        cr_charScore.text = cr_sb.ToString();
    }

    /// <summary>
    /// The sprite path is the Images/Ranking/Char/ folder plus the id, so id 12 loads
    /// Images/Ranking/Char/12. If no sprite exists there, Resources.Load returns null and the image
    /// gets no sprite.
    /// </summary>
    public void SetExScoreInfo(string exCharid, string exNick, string exScore)
    {
        StringBuilder ex_sb = new StringBuilder();

        ex_sb.Append("Images/Ranking/Char/");
        ex_sb.Append(exCharid);
        ex_charImage.sprite = Resources.Load<Sprite>(ex_sb.ToString());
        ex_sb = null;

        ex_charNick.text = exNick;

        ex_sb = new StringBuilder();

        ex_sb.Append(exScore);
        ex_sb.Append(" 점");

        ex_charScore.text = ex_sb.ToString();
    }
}
