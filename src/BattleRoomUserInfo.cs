/*
 * Represents one user slot in a multiplayer battle room. At startup it caches the slot's own
 * Image, and its invite button opens the field mold's invite panel on the friend list.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleRoomUserInfo : MonoBehaviour
{
    private Image thisFrame;
    public CMultiBattleFieldMold mpMultiBattleFieldMold;
    public RoomUserStatePanel roomUserStatePanel;
    public GameObject myInfoMark;
    public GameObject hostMark;
    public Image CharInfo;
    public Text CharNick;
    public bool isAlliance = true;
    public bool isLock = true;
    // Start is called before the first frame update
    void Start()
    {
        // Caches the Image on the same GameObject; GetComponent gives null if none is attached.
        thisFrame = GetComponent<Image>();
    }

    public void SetUserInfo()
    {
    }

    public void SetUserState()
    {
    }

    public void OnClick_InviteFriend()
    {
        mpMultiBattleFieldMold.mpInvitePanel.gameObject.SetActive(true);
        mpMultiBattleFieldMold.mpInvitePanel.OnClick_FriendList();
    }
}
