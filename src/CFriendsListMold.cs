using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen holding three tabs (friend list, pending requests, find friends). Exactly one tab panel
/// is open at a time, and its tab button is shown "on" and made non-interactable.
/// </summary>
public class CFriendsListMold : CMold {

    //mpInBackFrame_List, mpInBackFrame_Find, mpInfoText,
    //csCFriendsListPanel, csCRequestFriendsListPanel, csCFindFriendPanel,
    //mpCSendHeartInfoPanel, mpCBattleInfoPanel
    public GameObject mpInBackFrame_List;                       //리스트의 배경
    public GameObject mpInBackFrame_Find;                       //친구찾기의 배경
    public Text mpInfoText;                                     //친구 없음 텍스트

    public CFriendsListPanel csCFriendsListPanel;               //친구 리스트
    public CRequestFriendsListPanel csCRequestFriendsListPanel; //요청 리스트
    public CFindFriendPanel csCFindFriendPanel;                 //친구 찾기
    public CSendHeartInfoPanel mpCSendHeartInfoPanel;           //하트 보내기 인포 팝업
    public CBattleInfoPanel mpCBattleInfoPanel;                 //대전 기록 인포 팝업

    //btn_FriendsList,btn_RequestList,btn_FindList,
    //mpbtn_FriendsList_on, mpbtn_FriendsList_off, mpbtn_RequestList_on,
    //mpbtn_RequestList_off, mpbtn_FindList_on, mpbtn_FindList_off
    public Button btn_FriendsList;  //친구리스트 버튼
    public Button btn_RequestList;  //승인대기 버튼
    public Button btn_FindList;     //친구 찾기 버튼

    public GameObject mpbtn_FriendsList_on;     //친구리스트 버튼 on
    public GameObject mpbtn_FriendsList_off;    //친구리스트 버튼 off
    public GameObject mpbtn_RequestList_on;     //승인대기 버튼 on
    public GameObject mpbtn_RequestList_off;    //승인대기 버튼 off
    public GameObject mpbtn_FindList_on;        //친구 찾기 버튼 on
    public GameObject mpbtn_FindList_off;       //친구 찾기 버튼 off

    public GameObject mpfriendsCnt;     //친구리스트의 친구수
    public GameObject mpFBInviteButton; //FB 친구 초대 버튼

    public CMultiBattleFieldMold mpBattleFieldMold; //배틀 필드 몰드(대전 요청을 위해 사용)

    public Animator mpAnimator;

    /*배경음 임의로 넣어둠*/
    public void Sound_Tab()
    {
        SoundController.Sound.TabButtonClick();
    }

    public void Create()
    {
        InitMold();     //이니셜라이즈
    }

    /// <summary>
    /// Every tab switch calls Create() on the target panel, so the list is requested from the
    /// server again each time.
    /// </summary>
    public void ClickEvent_FriendList()
    {
        //mpfriendsCnt, mpInBackFrame_List, mpInBackFrame_Find, csCFriendsListPanel, csCRequestFriendsListPanel,
        mpfriendsCnt.SetActive(true);
        mpInBackFrame_List.SetActive(true);
        mpInBackFrame_Find.SetActive(false);
        csCFriendsListPanel.gameObject.SetActive(true);
        csCFriendsListPanel.SetFriendListPanel(this);
        csCFriendsListPanel.Create();
        csCRequestFriendsListPanel.Close();
        csCFindFriendPanel.Close();

        mpbtn_FriendsList_on.SetActive(true);
        mpbtn_FriendsList_off.SetActive(false);
        mpbtn_RequestList_on.SetActive(false);
        mpbtn_RequestList_off.SetActive(true);
        mpbtn_FindList_on.SetActive(false);
        mpbtn_FindList_off.SetActive(true);

        // The current tab's button is disabled so clicking it again does not send a duplicate list
        // request.
        btn_FriendsList.interactable = false;
        btn_RequestList.interactable = true;
        btn_FindList.interactable = true;
    }

    public void ClickEvent_RequestList()
    {
        //mpfriendsCnt, mpInBackFrame_List, mpInBackFrame_Find, csCFriendsListPanel, csCRequestFriendsListPanel,
        mpfriendsCnt.SetActive(true);
        mpInBackFrame_List.SetActive(true);
        mpInBackFrame_Find.SetActive(false);
        csCFriendsListPanel.Close();
        csCRequestFriendsListPanel.SetFriendListPanel(this);
        csCRequestFriendsListPanel.Create();
        csCFindFriendPanel.Close();

        mpbtn_FriendsList_on.SetActive(false);
        mpbtn_FriendsList_off.SetActive(true);
        mpbtn_RequestList_on.SetActive(true);
        mpbtn_RequestList_off.SetActive(false);
        mpbtn_FindList_on.SetActive(false);
        mpbtn_FindList_off.SetActive(true);

        btn_FriendsList.interactable = true;
        btn_RequestList.interactable = false;
        btn_FindList.interactable = true;
    }

    public void ClickEvent_FindList()
    {
        //mpfriendsCnt, mpInBackFrame_List, mpInBackFrame_Find, csCFriendsListPanel, csCRequestFriendsListPanel,
        mpfriendsCnt.SetActive(false);
        mpInBackFrame_List.SetActive(false);
        mpInBackFrame_Find.SetActive(true);
        csCFriendsListPanel.Close();
        csCRequestFriendsListPanel.Close();
        csCFindFriendPanel.SetFriendListPanel(this);
        csCFindFriendPanel.Create();

        mpbtn_FriendsList_on.SetActive(false);
        mpbtn_FriendsList_off.SetActive(true);
        mpbtn_RequestList_on.SetActive(false);
        mpbtn_RequestList_off.SetActive(true);
        mpbtn_FindList_on.SetActive(true);
        mpbtn_FindList_off.SetActive(false);

        btn_FriendsList.interactable = true;
        btn_RequestList.interactable = true;
        btn_FindList.interactable = false;
    }


    /// <summary>
    /// Same layout as ClickEvent_FriendList. csCFriendsListPanel.Create() activates the panel
    /// itself, so no separate SetActive call is needed here.
    /// </summary>
    public void InitMold()
    {
        //mpfriendsCnt, mpInBackFrame_List, mpInBackFrame_Find, csCFriendsListPanel, csCRequestFriendsListPanel,
        mpfriendsCnt.SetActive(true);                                       //친구리스트의 친구수 - 활성화
        mpInBackFrame_List.SetActive(true);                                 //친구리스트 첫 화면 배경 - 활성화
        mpInBackFrame_Find.SetActive(false);                                //친구찾기 화면 배경 - 비활성화
        csCFriendsListPanel.SetFriendListPanel(this);                       //친구 리스트 - 활성화
        csCFriendsListPanel.Create();
        csCRequestFriendsListPanel.Close();
        csCFindFriendPanel.Close();

        mpbtn_FriendsList_on.SetActive(true);                               //친구리스트 버튼 on
        mpbtn_FriendsList_off.SetActive(false);                             //친구리스트 버튼 off
        mpbtn_RequestList_on.SetActive(false);                              //승인대기 버튼 on
        mpbtn_RequestList_off.SetActive(true);                              //승인대기 버튼 off
        mpbtn_FindList_on.SetActive(false);                                 //친구찾기 버튼 on
        mpbtn_FindList_off.SetActive(true);                                 //친구 찾기 버튼 off

        btn_FriendsList.interactable = false;
        btn_RequestList.interactable = true;
        btn_FindList.interactable = true;

        // The invite button's visibility is decided only here. A Facebook login after InitMold
        // runs does not show it until InitMold runs again.
        SetFBButton();
    }

    public void CloseAni()
    {
        SoundController.Sound.TabButtonClick();
        StartCoroutine(StartClose());
    }

    /// <summary>
    /// The close trigger starts the animation. The 0.25 s wait lets it play before Close() runs.
    /// </summary>
    IEnumerator StartClose()
    {
        mpAnimator.SetTrigger("close");
        yield return new WaitForSeconds(0.25f);
        Close();
    }

    //FB로 친구 초대 하는 곳
    public void OnClickbtn_AppRequest()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so no invite is sent
        // without a stored uuid.
        if (PlayerPrefs.GetString("uuid") == string.Empty)
            return;

        if (FB.IsLoggedIn)
        {
            string title = "같이 게임해요.";

            List<object> filters = new List<object>();
            // "app_non_users" limits the Facebook request dialog to contacts who do not use the
            // app yet.
            filters.Add("app_non_users");

            // The request result is not inspected, so success and cancel look the same to the
            // player.
            FB.AppRequest(title, null, filters, null, null, null, "친구 초대", delegate (IAppRequestResult result)
            {

            });
        }
        else
        {
            // When the player is not logged in to Facebook, an error popup is shown instead of the
            // dialog.
            CErrorMsgMold tpErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMsgMold.FBError();
        }
    }

    private void SetFBButton()
    {
        if (FB.IsLoggedIn)
        {
            mpFBInviteButton.SetActive(true);
        }
        else
        {
            mpFBInviteButton.SetActive(false);
        }
    }

    //배틀 필드가 켜있을 시 끄는 함수
    public void SetOffBattleField()
    {
        // The back handler only runs while the battle field is active in the hierarchy, so it is
        // not triggered on a hidden field.
        if (mpBattleFieldMold.gameObject.activeInHierarchy == true)
        {
            mpBattleFieldMold.OnClickBtn_FriendBattleMode_Back();
        }
    }
}
