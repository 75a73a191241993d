/*
 * Fills the two rows of a lose panel. SetCurrentMaster writes one winner record into the cr_
 * widgets, and SetMyInfo writes the values passed in into the ex_ widgets. Each loads a sprite
 * from Resources by character id and adds a fixed suffix to the score. SetResult_Lose only shows
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class CMegaLosePanel : MonoBehaviour
{
    public Image cr_charImage;
    public Text cr_charNick;
    public Text cr_charScore;

    public Image ex_charImage;
    public Text ex_charNick;
    public Text ex_charScore;

    public void SetResult_Lose()
    {
        gameObject.SetActive(true);
    }

    public void SetCurrentMaster(GameSaveMegaStageAns.WinnerRecord winnerRecord)
    {
        StringBuilder tImage = new StringBuilder();
        tImage.Append("Images/Ranking/Char/");
        tImage.Append(winnerRecord.selectedCharacterId);
        // Resources.Load returns null when no sprite exists at that path, which leaves the Image
        // showing no sprite.
        cr_charImage.sprite = Resources.Load<Sprite>(tImage.ToString());
        tImage = null;

        cr_charNick.text = winnerRecord.nickName;

        tImage = new StringBuilder();
        tImage.Append(winnerRecord.score);
        tImage.Append(" 점");
        cr_charScore.text = tImage.ToString();
    }

    public void SetMyInfo(int myCharid, string myNick, string myScore, string rank)
    {
        StringBuilder tImage = new StringBuilder();
        tImage.Append("Images/Ranking/Char/");
        tImage.Append(myCharid);
        // The same folder as SetCurrentMaster is used, so both rows of the panel draw from one set
        // of character sprites.
        ex_charImage.sprite = Resources.Load<Sprite>(tImage.ToString());
        tImage = null;

        ex_charNick.text = myNick;

        tImage = new StringBuilder();
        tImage.Append(myScore);
        tImage.Append(" 점");
        ex_charScore.text = tImage.ToString();
    }
}
