/*
 * Holds the images, texts and containers for a battle room view, with Open and Close that only
 * toggle the object's active state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CMultiBattleRoomPanel : MonoBehaviour
{
    public Image battleType;
    public Image battleMission;
    public Image betingImage;
    public Text betingText;
    /// <summary>
    /// Competition content, shown separately from the regular versus content below.
    /// </summary>
    public GameObject contnetCompetition;  //경쟁전
    public GameObject contnetVs;           //일반 대전 전체
    public Sprite[] userFrameImages;

    public void SetUserItem(bool isAlliance)
    {
        
    }


    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
