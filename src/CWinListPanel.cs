/*
 * Lays out the shared winner list as rows in a scroll area, creating them lazily. The list is a
 * flat string array read three entries per row. Create clears old rows and builds up to the first
 * 14 rows. PageChange, driven by dragging, opens rows around the current scroll page and hides a
 * band further out. newPFWinList creates each row once, keyed by its first array index, and
 * afterwards only opens or closes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CWinListPanel : CMold {

    public CWinListMold mpWinListMold;
    public GameObject mpWinListContent;
    public List<CPFWinList> mpPFWinList;

    /// <summary>
    /// mCurrentCount is an array index, not a row count, because one row spans three entries.
    /// </summary>
    public int mCurrentPage;
    public int mCurrentCount;

    /// <summary>
    /// Rows are keyed by the array index of their first entry, which is a multiple of 3.
    /// </summary>
    Dictionary<int, CPFWinList> mpDICPFWinList;

    public GameObject noItem;

    public void SetWinListMold(CWinListMold tpWinListMold)
    {
        mpWinListMold = tpWinListMold;
    }

    public void Create()
    {
        mpWinListContent.transform.localPosition = new Vector3(0, 0, 0);

        mCurrentPage = 0;
        mCurrentCount = 0;

        mpWinListMold.mpMainManager.mpDisPlayMold.ListClear();

        if(mpDICPFWinList == null)
        {
            mpDICPFWinList = new Dictionary<int, CPFWinList>();
        }
        else
        {
            // Rows from the previous build are destroyed and the dictionary is replaced, so
            // newPFWinList creates every row anew.
            foreach(KeyValuePair<int, CPFWinList> kv in mpDICPFWinList)
            {
                mpDICPFWinList[kv.Key].Destroy();
            }
            mpDICPFWinList = null;
            mpDICPFWinList = new Dictionary<int, CPFWinList>();
        }

        // Content height is 71.2 per full row: 30 entries give 10 rows and a height of 712.
        mpWinListContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 71.2f * (mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList.Length / 3));

        if (mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList.Length > 0)
        {
            noItem.SetActive(false);
        }
        else
        {
            noItem.SetActive(true);
        }

        if (mCurrentPage == 0)
        {
            int length;
            // At most 42 entries (14 rows) are built at first. With 30 entries, rows start at 0,
            // 3, … 27 and mCurrentCount ends at 30; with 100 entries it ends at 42.
            if (3 * (7 * 2) > mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList.Length)
            {
                for (length = mCurrentCount; length < mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList.Length; length++)
                {
                    if (length % 3 == 0)
                    {
                        newPFWinList(length, true);
                    }
                }
            }
            else
            {
                for (length = mCurrentCount; length < 3 * (7 * 2); length++)
                {
                    if (length % 3 == 0)
                    {
                        newPFWinList(length, true);
                    }
                }
            }

            mCurrentCount = length;

        }
    }


    public void PageChange()
    {
        // The scroll offset becomes a page by integer truncation, so any y between -420 and 420
        // gives page 0 and nothing happens. A y of 900 gives page 2, which is index 42 because
        // each page moves 21 entries.
        mCurrentPage = (int)(mpWinListContent.transform.localPosition.y / 420);

        if (mCurrentPage != 0)
        {
            int length;

            mCurrentCount = mCurrentPage * 7 * 3;
            // When 42 entries beyond the page index exist, rows from 42 entries before it to 42
            // after it are opened. For example, index 42 with 200 entries opens rows 0 to 81.
            if (mCurrentCount + 42 <= mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList.Length)
            {
                int count1;
                int count2;
                int count3;

                if (mCurrentCount - (7 * 2) * 3 < 0)
                {
                    count1 = 0;
                }
                else
                {
                    count1 = mCurrentCount - (7 * 2) * 3;
                }

                for (length = count1; length < mCurrentCount + (7 * 2) * 3; length++)
                {
                    if (length % 3 == 0)
                    {
                        newPFWinList(length, true);
                    }
                }

                // The band 42 to 63 entries past the opened range on each side is closed, and a
                // bound left at 0 skips its band. With index 42 and 200 entries, the lower band is
                // skipped and rows 84 to 102 are closed.
                if (mCurrentCount - (7 * 3) * 3 < 0)
                {
                    count2 = 0;
                }
                else
                {
                    count2 = mCurrentCount - (7 * 3) * 3;
                }

                if (mCurrentCount + (7 * 3) * 3 > mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList.Length)
                {
                    count3 = 0;
                }
                else
                {
                    count3 = mCurrentCount + (7 * 3) * 3;
                }

                if (count2 != 0)
                {
                    for (int i = count2; i < mCurrentCount - (7 * 2) * 3; i++)
                    {
                        if (i % 3 == 0)
                        {
                            newPFWinList(i, false);
                        }
                    }
                }

                if (count3 != 0)
                {
                    for (int i = mCurrentCount + (7 * 2) * 3; i < count3; i++)
                    {
                        if (i % 3 == 0)
                        {
                            newPFWinList(i, false);
                        }
                    }
                }
            }
            else
            {
                // Near the end of the list, rows from 42 entries before the page index to the end
                // are opened, and none are closed.
                int count1;
                if (mCurrentCount - (7 * 2) * 3 < 0)
                {
                    count1 = 0;
                }
                else
                {
                    count1 = mCurrentCount - (7 * 2) * 3;
                }

                for (length = count1; length < mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList.Length; length++)
                {
                    if (length % 3 == 0)
                    {
                        newPFWinList(length, true);
                    }
                }
            }
        }
    }

    public void newPFWinList(int tCount, bool tActive)
    {
        // A missing row is created and placed whatever tActive says. An existing row is only
        // opened or closed.
        if (!mpDICPFWinList.ContainsKey(tCount))
        {
            CPFWinList mpPFWinList = Instantiate(CGamePFDataMgr.GetInst().PFWinList);

            mpPFWinList.transform.SetParent(mpWinListContent.transform, true);

            // The row reads entries tCount, tCount+1 and tCount+2, so tCount must be at most
            // Length - 3.
            mpPFWinList.mpPhoneText.text = mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList[tCount + 1];
            mpPFWinList.mpNickText.text = mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList[tCount];
            mpPFWinList.mpEventText.text = mpWinListMold.mpMainManager.mpDisPlayMold.mpWinnerListAns.result.winnerList[tCount + 2];

            mpPFWinList.transform.localScale = new Vector3(1, 1, 1);
            // Rows stack downward from y -30 in steps of 71.2, so tCount 6 is row 2 at y -172.4.
            mpPFWinList.transform.localPosition = new Vector3(262, (-71.2f * (tCount / 3) - 30), 0);

            mpDICPFWinList[tCount] = mpPFWinList;

        }
        else
        {
            if (tActive)
            {
                mpDICPFWinList[tCount].Open();
            }
            else
            {
                mpDICPFWinList[tCount].Close();
            }
        }
    }

    /// <summary>
    /// Destroys the objects held in mpPFWinList, not the dictionary rows, then replaces the list
    /// with an empty one.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < mpPFWinList.Count; i++)
        {
            mpPFWinList[i].Destroy();
        }
        mpPFWinList = null;
        mpPFWinList = new List<CPFWinList>();
    }

}
