/*
 * Fills one row of an invite ranking list from a server ranking entry: rank, nickname, score and
 * character portrait, plus an online or offline indicator that enables or disables the invite
 * button. Ranks 1 to 3 get a numbered image and the 1t background, and every other rank is shown
 * as text over the 1f background. The second SetRankingInfo overload shows the player's own entry
 * the same way but leaves the line and the online controls alone. Destroy removes the whole row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CInviteRankUSer : MonoBehaviour {

    public Image mpNumImg;
    public Text mpNumText;
    public Image mpUserImg;
    public Text mpUserNickText;
    public Text mpScoreText;
    public Image mpBackGround;
    public Image mpLine;

    [Tooltip("오프 or 온라인 판넬")]
    public GameObject offlinePanel;
    [Tooltip("접속버튼")]
    public Button inviteButton;
    [Tooltip("접속상태 text")]
    public Text text_isOnline;

    /// <summary>
    /// Index 0 is the label placed under the online heading.
    /// </summary>
    string[] userStatus = new string[] { "(로비)", "(게임중)", "(상점)", "(스테이지)" };
    //값이 없어서 유저상태가 나오지 않음....
    public void SetRankingInfo(RankingMyAns.Result.RankingList tRankingList)
    {
        var idex = Random.Range(0,2);
        var index2 = Random.Range(1, 4);
        string tmpUserStatus = userStatus[index2];
        string tmpOnlineStatus = userStatus[0];

        StringBuilder builder = new StringBuilder();
        // An online row hides offlinePanel, enables inviteButton and writes the heading with the
        // first status label. An offline row shows the panel, disables the button and writes its
        // text in red.
        if (idex == 1)
        {
            offlinePanel.SetActive(false);
            inviteButton.interactable = true;
            builder.Append("온라인\n");
            builder.Append(tmpOnlineStatus);
            text_isOnline.text = builder.ToString();
        }
        else
        {
            offlinePanel.SetActive(true);
            inviteButton.interactable = false;            
            builder.Append("오프라인");
            text_isOnline.text = builder.ToString();
            text_isOnline.color = Color.red;

        }
        builder = null;
        // Ranks are compared as strings, so only exactly "1", "2" or "3" reach the image branches.
        // The sprite path is built from the rank: for example, rank "2" loads Images/Ranking/2w.
        // All three top ranks share the 1t background.
        if (tRankingList.rank.Equals("1")) {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else if (tRankingList.rank.Equals("2")) {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else if (tRankingList.rank.Equals("3")) {
            mpLine.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else {
            // Any other rank string is shown as text over the 1f background.
            mpNumText.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(false);
            mpNumText.text ="" + tRankingList.rank;
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1f");
        }
        mpScoreText.text = tRankingList.score+ "점";
        mpUserNickText.text = tRankingList.nickName;
        // The portrait is loaded from Resources by character id: for example, id 3 resolves to
        // Images/Ranking/Char/3. A missing resource gives a null sprite.
        mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
    }

    /// <summary>
    /// Applies the same rank, score, name and portrait logic as the list overload to the player's
    /// own entry. It touches neither mpLine nor the online controls.
    /// </summary>
    public void SetRankingInfo(RankingMyAns.Result.My tRankingList)
    {

        if (tRankingList.rank.Equals("1"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else if (tRankingList.rank.Equals("2"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else if (tRankingList.rank.Equals("3"))
        {
            mpNumImg.gameObject.SetActive(true);
            mpNumText.gameObject.SetActive(false);
            mpNumImg.sprite = Resources.Load<Sprite>("Images/Ranking/" + tRankingList.rank + "w");
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1t");
        }
        else
        {
            mpNumText.gameObject.SetActive(true);
            mpNumImg.gameObject.SetActive(false);
            mpNumText.text = "" + tRankingList.rank;
            mpBackGround.sprite = Resources.Load<Sprite>("Images/Ranking/1f");
        }
        mpScoreText.text = tRankingList.score + "점";
        mpUserNickText.text = tRankingList.nickName;
        mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
    }

    /// <summary>
    /// Destroys the whole row GameObject, not just this component.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
