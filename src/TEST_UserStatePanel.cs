/*
 * Fills one score record per shown player, gives each random scores, sorts them, and pushes every
 * player's new position to its rank item. SetUsers must run first (Start calls it with 4) so items
 * and userStateItems line up by index.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class ITEM//점수를 담는 객체.
{
    public int uid { get; set; }
    public int missionScore { get; set; }
    public int gameScore { get; set; }
}

public class TEST_UserStatePanel : MonoBehaviour
{

    public List<ITEM> items = new List<ITEM>();

    public TEST_UserStateItem[] userStateItems;

    void Start()
    {
        SetUsers(4);
    }

    public void SetUsers(int userNum)
    {
        for (int i = 0; i < userNum; i++)
        {
            userStateItems[i].gameObject.SetActive(true);
            items.Add(new ITEM());
        }
    }

    public void SetScoreIn()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].uid = i;
            // Integer Random.Range excludes its upper bound, so scores fall in 2..49.
            items[i].missionScore = UnityEngine.Random.Range(2, 50);
            items[i].gameScore = UnityEngine.Random.Range(2, 50);
        }
    }

    [ContextMenu("Sort")]
    public void SetScore()
    {
        SetScoreIn();

        items = items.OrderByDescending(c => c.gameScore).ToList<ITEM>();
        LogItems("Sorted 1");
        // OrderByDescending is stable, so this orders by mission score and breaks ties by the
        // earlier game-score order.
        items = items.OrderByDescending(w => w.missionScore).ToList<ITEM>();
        LogItems("Sorted Score");
        for (int i = 0; i < items.Count; i++)
        {
            // uid still holds the player's original slot here, so that slot's item gets position
            // i; uid is then replaced by the new position.
            userStateItems[items[i].uid].SetRank(i);
            items[i].uid = i;
        }
    }


    /// <summary>
    /// Besides logging the title, this sets item i's rank from the uid at list position i;
    /// SetScore's loop later overwrites these ranks.
    /// </summary>
    private void LogItems(string title)
    {
        Debug.Log(title);
        for(int i=0;i<items.Count;i++)
        {
            userStateItems[i].SetRank(items[i].uid);
        }
    }
}
