/*
 * Picks the gift icon for a roulette item from Resources, choosing one of three sprite variants by
 * the item count.
 */
using UnityEngine;
using UnityEngine.UI;

public class CItemBox : CMold
{
    public Image mpItem;

    /// <summary>
    /// Thresholds depend on the item. Coins use counts above 4000, above 2000 and above 0; coupons
    /// use above 2, above 1 and above 0; all other items use above 4, above 2 and above 0. These
    /// map to the suffix "3", "2" or none. For example, gt_coin with 3000 loads
    /// Images/Roulette/Gift/gt_coin2. A count of 0 or below leaves the current sprite unchanged.
    /// </summary>
    public void SetItem(string tItem, int tCnt)
    {
        if (tItem == "gt_coin")
        {
            if (tCnt > 4000)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem + "3");
            }
            else if (tCnt > 2000)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem + "2");
            }
            else if(tCnt > 0)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem);
            }
        }else if(tItem == "gt_coupon")
        {
            if (tCnt > 2)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem + "3");
            }
            else if (tCnt > 1)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem + "2");
            }
            else if(tCnt > 0)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem);
            }
        }
        else
        {
            if (tCnt > 4)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem + "3");
            }
            else if (tCnt > 2)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem + "2");
            }
            else if(tCnt > 0)
            {
                mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tItem);
            }
        }

    }
}
