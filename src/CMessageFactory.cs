/*
 * Builds one message row under a content container from a server record. The first overload fills
 * a gift row with title, days left, item image and text. The second fills a friend-message row
 * from a pipe-separated string. Both load a prefab from Resources, instantiate it, parent it with
 * worldPositionStays false and call Create on it before filling any field, then reset local scale
 * and position. The caller keeps the returned component; nothing here tracks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMessageFactory : MonoBehaviour
{
    public static CMessage CMessageCreate(CMessageContent tpMessageContent, GiftMsgListAns.Result.ReceiveBonusList tGit)
    {
        CMessage tpBaseObject = Resources.Load<CMessage>("Prefabs/PFMessage");
        CMessage tpTempObject = null;

        tpTempObject = Instantiate<CMessage>(tpBaseObject);

        // Passing false keeps the prefab's local layout values instead of converting its world
        // transform into the parent's space.
        tpTempObject.transform.SetParent(tpMessageContent.transform, false);

        tpTempObject.Create();

        tpTempObject.mId = tGit.id;

        tpTempObject.mpMessageTitleText.text = tGit.title;
        // The arithmetic runs before the text is appended because + binds left to right. With a
        // whole-number closedate of 90000: 90000/3600 = 25, 25/24 = 1, plus 1 gives "2". The +1
        // means anything under a full day still shows 1.
        tpTempObject.mpCloseText.text = tGit.closedate / 3600 / 24 + 1 + " 일 뒤 삭제";

        // A positive itemId marks a skill or character reward shown with an 80x80 image. Zero or
        // less marks a counted gift shown at 160x160 with a tiered image.
        if (tGit.itemId > 0)
        {
            if (tGit.gift == "gt_skill")
            {
                tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Skill/" + tGit.itemId);

                tpTempObject.mpMessageContentText.text = tGit.explain + " X " + tGit.gift_txt;

                tpTempObject.mpItemImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);

            }
            else
            {
                tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Ranking/Char/" + tGit.itemId); ;
                // Each listed character id gets a fixed display name. Any other id leaves the
                // content text unchanged but still loads the image by id.
                switch (tGit.itemId)
                {
                    case 1002:
                        tpTempObject.mpMessageContentText.text = "크로";
                        break;
                    case 1003:
                        tpTempObject.mpMessageContentText.text = "하니";
                        break;
                    case 1004:
                        tpTempObject.mpMessageContentText.text = "볼트";
                        break;
                    case 1005:
                        tpTempObject.mpMessageContentText.text = "매직";
                        break;
                    case 1006:
                        tpTempObject.mpMessageContentText.text = "브레인";
                        break;
                    case 1007:
                        tpTempObject.mpMessageContentText.text = "마루";
                        break;
                    case 1008:
                        tpTempObject.mpMessageContentText.text = "나비";
                        break;
                    case 1009:
                        tpTempObject.mpMessageContentText.text = "클로버";
                        break;
                    case 1010:
                        tpTempObject.mpMessageContentText.text = "골드";
                        break;
                }

                tpTempObject.mpItemImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
            }
        }
        else
        {
            tpTempObject.mpItemImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(160f, 160f);
            tpTempObject.mpMessageContentText.text = tGit.explain + " X " + tGit.gift_txt;

            // The image tier depends on the amount in gift_txt, with separate thresholds for
            // coins, coupons and everything else. The path appends "3", "2" or nothing to the gift
            // name. For example, 3000 coins is over 2000 but not over 4000, so it loads gt_coin2.
            // An amount of 0 or less keeps the prefab's sprite.
            if (tGit.gift == "gt_coin")
            {
                if (tGit.gift_txt > 4000)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift + "3");
                }
                else if (tGit.gift_txt > 2000)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift + "2");
                }
                else if (tGit.gift_txt > 0)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift);
                }
            }
            else if (tGit.gift == "gt_coupon")
            {
                // Coupons step at 3 and 2: 2 coupons load the "2" image and 1 coupon loads the
                // base image.
                if (tGit.gift_txt > 2)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift + "3");
                }
                else if (tGit.gift_txt > 1)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift + "2");
                }
                else if (tGit.gift_txt > 0)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift);
                }
            }
            else
            {
                // All other gift kinds step at more than 4 for "3" and more than 2 for "2". For
                // example, 4 loads the "2" image.
                if (tGit.gift_txt > 4)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift + "3");
                }
                else if (tGit.gift_txt > 2)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift + "2");
                }
                else if (tGit.gift_txt > 0)
                {
                    tpTempObject.mpItemImg.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tGit.gift);
                }
            }
        }

        // Resets after parenting so the row sits at its container's origin at unit scale.
        tpTempObject.transform.localScale = new Vector3(1f, 1f, 1f);
        tpTempObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        return tpTempObject;
    }

    public static CMessage2 CMessageCreate(CMessageContent tpMessageContent, FriendMsgListAns.Result.MsgList tGit)
    {
        CMessage2 tpBaseObject = Resources.Load<CMessage2>("Prefabs/PFMessage2");
        CMessage2 tpTempObject = null;

        tpTempObject = Instantiate<CMessage2>(tpBaseObject);

        tpTempObject.transform.SetParent(tpMessageContent.transform, false);

        tpTempObject.Create();

        // msg carries the title and the body separated by '|'. It must contain at least one '|'
        // for Message[1] to exist, and any text after a second '|' is not shown.
        string[] Message = tGit.msg.Split('|');

        tpTempObject.mId = tGit.id;
        tpTempObject.mpMessageTitleText.text = Message[0];
        tpTempObject.mpMessageContentText.text = Message[1];
        // Friend messages show whole hours left rather than days, with no +1. With a whole-number
        // closedate, anything under 3600 shows 0.
        tpTempObject.mpCloseText.text = tGit.closedate / 3600 + " 시간 뒤 삭제";

        tpTempObject.transform.localScale = new Vector3(1f, 1f, 1f);
        tpTempObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        return tpTempObject;
    }
}
