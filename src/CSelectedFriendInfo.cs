/*
 * Shows one chosen friend's portrait and nickname, switching between a placeholder object and a
 * filled-in object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSelectedFriendInfo : MonoBehaviour
{

    public Image mpCharImage;
    public Text mpCharNickname;
    public Button btn_ChangeFriend;
    public GameObject notSetInfo;
    public GameObject setInfo;

    public void Set()
    {

    }

    /// <summary>
    /// charIdpath is used as a Resources path as given, so the caller builds the full path; filling
    /// in the info also enables the change button.
    /// </summary>
    public void SetFriendInfo(string charIdpath, string charNick)
    {
        btn_ChangeFriend.interactable = true;
        notSetInfo.SetActive(false);
        setInfo.SetActive(true);
        mpCharImage.sprite = Resources.Load<Sprite>(charIdpath);
        mpCharNickname.text = charNick;
    }

    public void Click_ChangeFriend()
    {
    }

    public void InitInfo()
    {
        // Only swaps the two objects back; the portrait, the nickname and the button state stay as
        // they were.
        notSetInfo.SetActive(true);
        setInfo.SetActive(false);

    }

    public void ChangeLock()
    {
        btn_ChangeFriend.interactable = true;
    }

    public void ChangeLockOff()
    {
        btn_ChangeFriend.interactable = true;
    }
}
