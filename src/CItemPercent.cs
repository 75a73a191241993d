/*
 * Fills one roulette prize row with a winner marker, name, count and image. "winner" prizes show a
 * remaining count and load their image from a URL through CGameClient.Img. Other prizes show "name
 * X count" and a local gift sprite chosen by count thresholds, then force the image to 200 by 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class CItemPercent : MonoBehaviour
{
    public Text mpName;
    public Text mpCount;
    public Image mpWin;
    public Image mpImage;

    public void SetItemPercent(EventInfoGetAns.RouletteList tRoulette, int tSum)
    {
        // An isWinner of 1 shows the win marker, and any other value hides it.
        if (tRoulette.isWinner == 1)
        {
            this.mpWin.gameObject.SetActive(true);
        }
        else
        {
            this.mpWin.gameObject.SetActive(false);
        }

        if(tRoulette.type == "winner")
        {
            this.mpName.text = tRoulette.msgSpecial;
            this.mpCount.text = "남은개수: " + tRoulette.cnt;
            CGameClient.GetInst().Img(tRoulette.imgUrlRoulette, this, mpImage);
        }
        else
        {
            mpName.text = tRoulette.msgSpecial + " X " + tRoulette.cnt;
            // Uses the same thresholds as CItemBox.SetItem. For example, a coupon count of 2 loads
            // gt_coupon2, and a coin count of 4000 loads gt_coin2 because the top tier needs more
            // than 4000. A count of 0 keeps the previous sprite.
            if (tRoulette.type == "gt_coin")
            {
                Debug.Log("코인 : "+tRoulette.cnt);
                if (tRoulette.cnt > 4000)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type + "3");
                }
                else if (tRoulette.cnt > 2000)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type + "2");
                }
                else if(tRoulette.cnt > 0)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type);
                }
            }else if(tRoulette.type == "gt_coupon")
            {
                if (tRoulette.cnt > 2)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type + "3");
                }
                else if (tRoulette.cnt > 1)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type + "2");
                }
                else if(tRoulette.cnt > 0)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type);
                }
            }
            else
            {
                if (tRoulette.cnt > 4)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type + "3");
                }
                else if (tRoulette.cnt > 2)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type + "2");
                }
                else if(tRoulette.cnt > 0)
                {
                    mpImage.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tRoulette.type);
                }

            }

            

            // Size and colour are set only on the local-sprite path, so a URL-loaded winner image
            // keeps its layout.
            mpImage.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
            mpImage.color = new Vector4(255, 255, 255, 255);
        }

    }  

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
