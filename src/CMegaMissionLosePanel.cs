/*
 * Shows the mission-failure result panel. It activates itself, loads the player's ranking
 * character sprite from Resources by id, and shows the nickname and the score with a Korean points
 * suffix. It also picks a title sprite by mission type, and the result manager calls all three
 * methods in a row.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CMegaMissionLosePanel : MonoBehaviour
{
    public Sprite[] mpMissionTitle;
    public Image mpMissionTitleImage;
    public Image cr_charImage;
    public Text cr_charNick;
    public Text cr_charScore;

    public void SetResult_LoseMission()
    {
        gameObject.SetActive(true);
        
    }

    public void SetCurrentScoreInfo(int crCharid, string crNick, string crScore)
    {
        StringBuilder crSb = new StringBuilder();

        crSb.Append("Images/Ranking/Char/");
        crSb.Append(crCharid);
        cr_charImage.sprite = Resources.Load<Sprite>(crSb.ToString());
        crSb = null;

        cr_charNick.text = crNick;

        crSb = new StringBuilder();

        crSb.Append(crScore);
        crSb.Append(" 점");

        cr_charScore.text = crSb.ToString();
    }

    public void SetLoseMission(int missionType)
    {
        // missionType indexes mpMissionTitle directly, so it must lie within the bounds of the
        // array assigned in the Inspector.
        mpMissionTitleImage.sprite = mpMissionTitle[missionType];
    }


}
