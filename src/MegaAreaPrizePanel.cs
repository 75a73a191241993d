using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prizes of a mega-stage area: up to two images loaded from URLs, each with a caption. Same rule
/// as PFMegaRankItem.SetReward: a second URL shows both, only the first shows one, none hides
/// them. MegaNoMasterRewardMold is the same panel under its other name.
/// </summary>
public class MegaAreaPrizePanel : MonoBehaviour
{
    public Image mpPrizeItem_1;
    public Text mpPrizeItem_1_Text;
    public Image mpPrizeItem_2;
    public Text mpPrizeItem_2_Text;

    public void SetUrlPrize(string url1, string url2, string url1Txt, string url2Txt)
    {
        if (url2 != string.Empty)
        {
            mpPrizeItem_1.gameObject.SetActive(true);
            mpPrizeItem_2.gameObject.SetActive(true);
            CGameClient.GetInst().EventItemImg(url1, this, mpPrizeItem_1);
            CGameClient.GetInst().EventItemImg(url2, this, mpPrizeItem_2);
            mpPrizeItem_1_Text.text = url1Txt;
            mpPrizeItem_2_Text.text = url2Txt;
        }
        else if (url1 != string.Empty)
        {
            mpPrizeItem_1.gameObject.SetActive(true);
            mpPrizeItem_2.gameObject.SetActive(false);
            CGameClient.GetInst().EventItemImg(url1, this, mpPrizeItem_1);
            mpPrizeItem_1_Text.text = url1Txt;
        }
        else
        {
            mpPrizeItem_1.gameObject.SetActive(false);
            mpPrizeItem_2.gameObject.SetActive(false);
        }
    }
}
