/*
 * Fills one row of the friend invite list with random values: a coin-flip online state, a nickname
 * picked from a fixed list and a random character image. Clicking invite hides the parent invite
 * panel.
 */
#pragma warning disable 0649
using UnityEngine;
using UnityEngine.UI;

public class PFBattleInviteFriendItem : MonoBehaviour
{
    public CMultiBattleFieldMold mpMultiBattleFieldMold;


    public Image charImage;
    public Text charNick;
    public Text charState;
    public Button mpInviteButton;

    public GameObject mpOfflinPanel;

    private int isOnline;

    readonly string[] rHostname = { "홍기롣", "에그윙윙", "TESTER", "양배추4", "마루마루", "노트", "ABSEFW", "닉네임AA" };


    public void SetFriendState()
    {
        // Range(0, 2) returns 0 or 1; only 1 counts as online, and an online row keeps its
        // existing state text and button.
        isOnline = UnityEngine.Random.Range(0, 2);

        if (isOnline != 1)
        {
            mpOfflinPanel.SetActive(true);
            mpInviteButton.interactable = false;
            charState.text = "● 오프라인";
            charState.color = Color.red;
        }
    
        charNick.text = rHostname[Random.Range(0, rHostname.Length)];

        var tImgStr = new System.Text.StringBuilder("Images/Ranking/Char/");
        // Integer Range excludes the upper bound, so image ids run from 1002 to 1010.
        tImgStr.Append(UnityEngine.Random.Range(1002, 1011));
        charImage.sprite = Resources.Load<Sprite>(tImgStr.ToString());
    }

    public void OnClick_InviteFriend()
    {
        mpMultiBattleFieldMold.mpInvitePanel.gameObject.SetActive(false);    
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }


}
