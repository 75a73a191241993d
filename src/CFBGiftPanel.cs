/*
 * Gift popup showing an item's name, image and count; closing it plays a click, fires the
 * animator's close trigger and asks the gift mold to start the next event, so Create and
 * SetFBGiftMold must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFBGiftPanel : CMold
{
    private CFBGiftMold mpFBGiftMold;

    public Image mpItem;
    public Text mpItemname;
    public Text mpItemCnt;
    public Animator mpAnimator;

    public void Create()
    {
        mpAnimator = transform.GetComponent<Animator>();
    }

    public void SetFBGiftMold(CFBGiftMold tpFBGiftMold)
    {
        mpFBGiftMold = tpFBGiftMold;
    }

    public void SetItem(string tType, int tCnt)
    {
        // Only gt_coupon sets the name and sprite; any other type keeps what the prefab already
        // shows.
        if (tType.Equals("gt_coupon"))
        {
            mpItemname.text = "쿠폰";
            mpItem.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/gt_coupon2");
        }

        mpItemCnt.text = tCnt.ToString();
    }

    public override void Close()
    {
        SoundController.Sound.Click();
        mpAnimator.SetTrigger("close");
        mpFBGiftMold.StartNextEvent();
    }

    public void Destroy()
    {
        Destroy(transform.gameObject);
    }
}
