/*
 * Builds a scrolling friend ranking from the snsRanking list in the login answer, creating one
 * CFBUserPanel row per entry on demand and keeping it in a dictionary keyed by list index. Open
 * sizes the content, computes the last page and the row count, creates the first 50 rows (showing
 * 25) and fills the player's own row. While the pointer is held on an object tagged FBRank, Update
 * derives the page from the content's vertical offset, shows the rows around it and hides rows far
 * from it. The heart-send popup stores the chosen row index and forwards the send to that row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CFBRanking : MonoBehaviour
{
    private int mTestCnt = 51;

    /// <summary>
    /// Filled only by StartRankingList and emptied by Close. Rows made by NewStartRankingList live
    /// in mpDICSnsUserPanel instead.
    /// </summary>
    private List<CFBUserPanel> mpUserPanelList;
    /// <summary>
    /// Rows keyed by their index in rankingList. An index gets at most one row, and later calls
    /// only show or hide it.
    /// </summary>
    private Dictionary<int, CFBUserPanel> mpDICSnsUserPanel;
    public GameObject mpScrollview;
    public CRankingMold mpRankingMold;

    public GameObject mpHeartSendPanel;
    public Text mpHeartSendNick;

    private int mSelectUserPanel;

    private int mPage;
    private int mMaxPage;
    /// <summary>
    /// Rows per page. With 96 units per row a page is 480 units tall, which is the divisor Update
    /// uses.
    /// </summary>
    readonly int mPageFriendCount = 5;
    private int mPrevPage;
    /// <summary>
    /// Set while a page recalculation runs and cleared at its end.
    /// </summary>
    private bool mIsPageCal;
    /// <summary>
    /// Row count for the loaded list, used as the upper bound when showing rows.
    /// </summary>
    private int mMaxCount;

    public void Create()
    {
        mpUserPanelList = new List<CFBUserPanel>();
        mpDICSnsUserPanel = new Dictionary<int, CFBUserPanel>();
    }

    public void Open()
    {
        // Last page index, zero-based. Example: 23 entries give 23/5 = 4 with remainder 3, so page
        // 4. 25 entries give 5 with remainder 0, so the decrement below makes it 4.
        mMaxPage = CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length / mPageFriendCount;

        if (CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length % mPageFriendCount == 0)
        {
            mMaxPage--;
        }
        
        // mMaxCount works out to the list length: 23 entries give 4*5+3 = 23, 25 give 4*5+5 = 25,
        // and an empty list gives -1*5+5 = 0.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length % mPageFriendCount == 0)
        {
            mMaxCount = mMaxPage * mPageFriendCount + mPageFriendCount;
        }
        else
        {
            mMaxCount = mMaxPage * mPageFriendCount + CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length % mPageFriendCount;
        }

        // The content height allows 96 units per entry, matching the spacing of the rows.
        GetComponent<RectTransform>().sizeDelta = new Vector2(614, 96 * CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length);
        mPage = 0;
        mPrevPage = 0;
        

        // Lists under 50 get every row created and shown. Longer lists get rows 0–49 created, with
        // 0–24 shown and 25–49 hidden, and later rows come from Update while scrolling.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length < 50)
        {
            for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length; i++)
            {
                NewStartRankingList(i, true);
            }
        }
        else
        {
            for (int i = 0; i < 25; i++)
            {
                NewStartRankingList(i, true);
            }

            for (int i = 25; i < 50; i++)
            {
                NewStartRankingList(i, false);
            }
        }
        
        // The player's own row lives on the ranking mold, apart from this list.
        StartMyRank();
    }

    public void HeartSendPanelOpen(int tSelectUserPanel)
    {
        mSelectUserPanel = tSelectUserPanel;
        mpHeartSendPanel.SetActive(true);
        // Reads the dictionary, so the index must already have a row from NewStartRankingList.
        mpHeartSendNick.text = mpDICSnsUserPanel[mSelectUserPanel].mRankingList.nickName;
    }

    public void HeartSendPanelClose()
    {
        SoundController.Sound.Click();
        mpHeartSendNick.text = string.Empty;
        // Resets the selection to 0, which is also a valid row index.
        mSelectUserPanel = 0;
        mpHeartSendPanel.SetActive(false);
    }

    public void OnClickbtn_HeartSend()
    {
        // The send goes through the selected row, which owns the request and updates its own heart
        // state from the answer.
        mpDICSnsUserPanel[mSelectUserPanel].OnClickBtn_Heart();
        HeartSendPanelClose();
    }

    private void Update()
    {
        // Release does nothing; only a held button drives paging.
        if (Input.GetMouseButtonUp(0))
        {
        }
        else if (Input.GetMouseButton(0))
        {
            // Casts a zero-length 2D ray at the pointer's world position, so it hits only a
            // collider directly under the pointer.
            Vector2 vec = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Ray2D ray = new Ray2D(vec, Vector2.zero);

            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit.collider != null)
            {
                if (hit.collider.CompareTag("FBRank"))
                {
                    // Integer division truncates, so an offset of 1000 gives page 2. Each page
                    // spans five rows of 96 units.
                    mPage = (int)(gameObject.transform.localPosition.y / 480);

                    if (!mIsPageCal)
                    {
                        mpScrollview.gameObject.GetComponent<ScrollRect>().enabled = true;
                        // Page 0 repeats the same setup as Open.
                        if (mPage == 0)
                        {
                            mIsPageCal = true;
                            if (CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length < 50)
                            {
                                for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length; i++)
                                {
                                    NewStartRankingList(i, true);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < 25; i++)
                                {
                                    NewStartRankingList(i, true);
                                }

                                for (int i = 25; i < 50; i++)
                                {
                                    NewStartRankingList(i, false);
                                }
                            }

                            mPrevPage = 0;
                            mIsPageCal = false;
                        }
                        else if (mPage == mMaxPage)
                        {
                            mIsPageCal = true;

                            // Near the last page, rows from mMaxPage*5−50 up to mMaxPage*5−20 are
                            // hidden, then rows from mMaxPage*5−50 up to mMaxCount are shown.
                            // Example: 103 entries give mMaxPage 20, so rows 50–79 are hidden and
                            // then rows 50–102 are shown.
                            if (mPage > 4)
                            {
                                for (int i = mMaxPage * mPageFriendCount - mPageFriendCount * 10; i < mMaxPage * mPageFriendCount - mPageFriendCount * 4; i++)
                                {
                                    // A negative start is moved to 0. When the whole range is
                                    // below zero, only row 0 is processed before the loop ends.
                                    if (i < 0)
                                    {
                                        i = 0;
                                    }

                                    NewStartRankingList(i, false);
                                }
                            }

                            for (int i = mMaxPage * mPageFriendCount - mPageFriendCount * 10; i < mMaxCount; i++)
                            {
                                if (i < 0)
                                {
                                    i = 0;
                                }

                                NewStartRankingList(i, true);
                            }

                            mPrevPage = mMaxPage;
                            mIsPageCal = false;
                        }
                        else if (Mathf.Abs(mPrevPage - mPage) == 2)
                        {
                            Debug.Log("페이지 다름");
                            Debug.Log("mPrevPage : " + mPrevPage + " mPage : " + mPage);
                            // This branch runs only when the page differs from the last handled
                            // page by exactly two. One-page moves and larger jumps do nothing
                            // here.
                            mIsPageCal = true;

                            if (mPage > mPrevPage)
                            {
                                // Scrolling down hides rows from 50 to 21 places before the new
                                // page's first row. Example: page 12 hides rows 10–39.
                                for (int i = mPage * mPageFriendCount - mPageFriendCount * 10; i < mPage * mPageFriendCount - mPageFriendCount * 4; i++)
                                {
                                    if (i < 0)
                                    {
                                        i = 0;
                                    }

                                    NewStartRankingList(i, false);
                                }
                            }
                            else if (mPage < mPrevPage &&(mPage <= mMaxPage - 10))
                            {
                                // Scrolling up, and only when at least ten pages remain below,
                                // hides rows 25 to 49 places after the page's first row. Rows are
                                // hidden only if they lie below both mMaxCount and the dictionary
                                // count.
                                for(int i = mPage * mPageFriendCount + mPageFriendCount*5; i < mPage * mPageFriendCount + mPageFriendCount*10; i++)
                                {
                                    if (i < mMaxCount && i < mpDICSnsUserPanel.Count)
                                    {
                                        NewStartRankingList(i, false);
                                    }
                                }
                            }

                            // Shows rows from 25 before to 24 after the page's first row, capped
                            // at mMaxCount. Example: page 12 shows rows 35–84, so rows 35–39
                            // hidden just above are shown again.
                            for (int i = mPage * mPageFriendCount - mPageFriendCount * 5; i < mPage * mPageFriendCount + mPageFriendCount * 5; i++)
                            {
                                if (i < 0)
                                {
                                    i = 0;
                                }

                                if (i < mMaxCount)
                                {
                                    NewStartRankingList(i, true);
                                }
                            }

                            // The handled page becomes the reference for the next two-page check.
                            mPrevPage = mPage;
                            mIsPageCal = false;
                        }
                    }
                    else
                    {
                        mpScrollview.gameObject.GetComponent<ScrollRect>().enabled = false;
                    }

                    
                }

                
            }
        }
    }

    public void Close()
    {
        // Destroys only the rows held in mpUserPanelList.
        for(int i = 0; i < mpUserPanelList.Count; i++)
        {
            mpUserPanelList[i].Destroy();
        }
        mpUserPanelList.Clear();
    }

    public void SetRankingMold(CRankingMold tpRankingMold)
    {
        mpRankingMold = tpRankingMold;
    }
      
    public void NewStartRankingList(int tIndex, bool tIsbool)
    {
        // A missing row is created, placed and given its data. An existing row only has its
        // visibility changed.
        if (!mpDICSnsUserPanel.ContainsKey(tIndex))
        {
            CFBUserPanel mpUserPanel = GameObject.Instantiate<CFBUserPanel>(CGamePFDataMgr.GetInst().PFFBUserPanel);
            mpUserPanel.transform.SetParent(this.transform, true);
            mpUserPanel.SetFBRanking(this);

            if (tIndex == 0)
            {
                mpUserPanel.transform.localPosition = new Vector3(300, -48, 0);
            }
            else
            {
                // Rows sit 96 units apart, centred 48 below their top: index 0 at -48, index 3 at
                // -336.
                mpUserPanel.transform.localPosition = new Vector3(300, -96 * tIndex - 48, 0);
            }

            mpUserPanel.SetRankingInfo(CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList[tIndex], tIndex);

            // SetRankingPoto reads the fid through the index stored by SetRankingInfo, so it must
            // come after that call.
            mpUserPanel.SetRankingPoto();
            mpDICSnsUserPanel[tIndex] = mpUserPanel;
        }
        else
        {
            // Only rows with mIsImg set are shown or hidden here; SetRankingPoto sets it when it
            // uses a local character sprite. Rows loading a remote picture or lacking a URL entry
            // keep their state.
            if (mpDICSnsUserPanel[tIndex].mIsImg)
            {
                if (tIsbool)
                {
                    mpDICSnsUserPanel[tIndex].Open();
                }
                else
                {
                    mpDICSnsUserPanel[tIndex].Close();
                }
            }            
        }
    }

    public void StartRankingList()
    {
        Debug.Log("친구 길이 : " + CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length);

        mMaxPage = CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length / mPageFriendCount;

        if (CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length % mPageFriendCount == 0)
        {
            mMaxPage--;
        }

        // mMaxPage ends as 99 whatever the list length.
        mMaxPage = 99;

        // This layout allows 121 units per entry for the content height, while rows are still
        // placed 96 apart.
        GetComponent<RectTransform>().sizeDelta = new Vector2(614, 121 * CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length);

        for (int i =0; i < CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList.Length; i++)
        {
            CFBUserPanel mpUserPanel = GameObject.Instantiate<CFBUserPanel>(CGamePFDataMgr.GetInst().PFFBUserPanel);
            mpUserPanel.transform.SetParent(this.transform, true);

            if (i == 0)
            {
                mpUserPanel.transform.localPosition = new Vector3(307, -48, 0);
            }
            else
            {
                mpUserPanel.transform.localPosition = new Vector3(307, -96 * i - 48, 0);
            }

            mpUserPanel.SetRankingInfo(CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.rankingList[i], i);

            mpUserPanelList.Add(mpUserPanel);

            // Rows after index 10 start hidden, so only rows 0–10 are visible.
            if (i > 10)
            {
                mpUserPanel.Close();
            }

            
        }

        StartMyRank();
    }

    public void StartMyRank()
    {
        // Uses the first element of the my array, so it must hold at least one entry.
        mpRankingMold.mpMyFBRanking.SetRankingInfo(CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.my[0]);
    }
}
