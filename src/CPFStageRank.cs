/*
 * Fills one stage-ranking row with the nickname, the score, the rank medal and a player picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPFStageRank : CMold
{
    public Text mpNickText;
    public Image mpUserImg;
    public Text mpScoreText;
    public Image mpRankImg;

    public void SetRank(RankingStageAns.Result.RankingList tRankingList)
    {
        mpNickText.text = tRankingList.nickName;
        mpScoreText.text = tRankingList.score +"점";
        // 이미지 넣기
        if (CGamePlayerMgr.GetInst().mDICFBurl[tRankingList.fid] != "none")
        {
            // fid must be a key in mDICFBurl, or the lookup throws. A stored URL is downloaded
            // into the image, while the value "none" falls back to the character sprite chosen by
            // selectedCharacterId.
            CGameClient.GetInst().Img(CGamePlayerMgr.GetInst().mDICFBurl[tRankingList.fid], this, mpUserImg);
        }
        else
        {
            mpUserImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tRankingList.selectedCharacterId);
            mpUserImg.color = new Vector4(255, 255, 255, 255);
        }
        mpRankImg.sprite = Resources.Load<Sprite>("Images/Ranking/start" + tRankingList.rank);

    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
