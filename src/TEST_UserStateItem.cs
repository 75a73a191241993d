/*
 * Shows one player's rank badge, with an aura only for first place. For the item whose id is 0, it
 * also shows a status image when that player reaches or leaves first place. SetRank stores the
 * rank and Update reacts to it each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TEST_UserStateItem : MonoBehaviour
{
    public Sprite[] rankSprite;
    public Image rankImage;
    public GameObject auraObject;

    public Image charImage;
    public Text charNick;
    public Text rankText;
    public int id, rank, totUserNum;
    int saveMyRank;
    int curruntMyRank;
    bool isChange=false;

    public Sprite[] userStatusSprite;
    public Image userStatusImage;

    public void SetUsers(int userNum)
    {
        totUserNum = userNum;

    }
    public void SetRank(int rnk)
    {
        // rnk is a zero-based position used directly as the sprite index, so rankSprite needs one
        // entry per position; the shown rank is one higher, e.g. 0 gives rank 1.
        rank = rnk +1;
        rankImage.sprite = rankSprite[rnk];
        if(id==0)
        {
            saveMyRank = rank;
        }

        if (rank == 1)
        {
            auraObject.SetActive(true);
        }
        else
        {
            auraObject.SetActive(false);
        }
    }


    private void Update()
    {
        if (id == 0)
        {
            // isChange flips on each move into or out of first place; the status sprite is swapped
            // in only if the image is currently hidden.
            if (!isChange && saveMyRank == 1)
            {
                isChange = true;
                if (!userStatusImage.gameObject.activeInHierarchy)
                {
                    userStatusImage.sprite = userStatusSprite[0];
                    userStatusImage.gameObject.SetActive(true);
                }
            }
            else if (isChange && saveMyRank != 1)
            {
                isChange = false;
                if (!userStatusImage.gameObject.activeInHierarchy)
                {
                    userStatusImage.sprite = userStatusSprite[1];
                    userStatusImage.gameObject.SetActive(true);
                }
            }
        }
    }
}
