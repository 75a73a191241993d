/*
 * Holds inspector-assigned UI references for one player's entry on a team result screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamResultUserInfo : MonoBehaviour
{
    public Image charImamge;
    public GameObject myCharObj;
    public Text nickName;
    public GameObject mvpObj;
    public Text missionCnt;

    public void SetUserScoreInfo()
    {

    }

}
