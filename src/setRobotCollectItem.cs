/*
 * Sets a collection slot's owned marker from the player's collection dictionary, using the robot
 * index. A saved "new item" flag can show a one-time new badge.
 */
using UnityEngine;

public class setRobotCollectItem : MonoBehaviour
{
    public GameObject isGetItem;
    int mpRobotIndex;
    public int cnt;
    public GameObject mpNewPanel;
    public int mpSlot;
    public string itemName;
    public string itemDesc;

    public GameObject mpCollectionSelectionPanel;
    /// <summary>
    /// Must be called before setRobotItem. Index 0 leaves the marker and cnt unchanged.
    /// </summary>
    public void SetRobotInedx(int mIndex)
    {
        mpRobotIndex = mIndex;
    }


    public void setRobotItem()
    {
        // Hidden first, so the badge appears only when the saved flags match.
        mpNewPanel.SetActive(false);

        if (mpRobotIndex != 0)
        {
            if (CGamePlayerMgr.GetInst().mDICPlayerCollects.ContainsKey(mpRobotIndex))
            {
                //캐릭터 아이템 POPUP 일 때 UI변경되는거
                if (PlayerPrefs.GetInt("getcollect_type", 0) == 2 && PlayerPrefs.GetInt("getcollect_slot",0) == mpSlot)
                {
                    Debug.Log("NEW");
                    mpNewPanel.SetActive(true);
                    PlayerPrefs.SetInt("getcollect_type", 0);
                    PlayerPrefs.SetInt("getcollect_slot", 0);
                    PlayerPrefs.SetInt("getcollect_charid", 0);
                }
                
                isGetItem.SetActive(true);
                // cnt is 1 when owned and 0 when not.
                cnt = 1;
            }
            else
            {
                isGetItem.SetActive(false);
                cnt = 0;
            }
        }
    }
}
