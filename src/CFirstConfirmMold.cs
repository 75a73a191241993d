/*
 * Runs the first terms-consent screen. A toggle handler stores whether consent is ticked, and the
 * confirm button, only when it is, closes this screen and shows the LoginManager's start button.
 * Create finds the child panel and slides it in, and the detail button opens the terms URL held by
 * CGameClient.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFirstConfirmMold : MonoBehaviour
{
    public CFirstConfirmPanel mpFirstConfirmPanel;
    public Toggle mpFirstConfirmToggle;
    bool mIsFirstConfirm = false;
    public LoginManager mpLoginManager;

    public GameObject contents;
    public ScrollRect conte;

    public void SetLoginManager(LoginManager tpLoginManager)
    {
        mpLoginManager = tpLoginManager;
    }

    public void Create()
    {
        mpFirstConfirmPanel = GetComponentInChildren<CFirstConfirmPanel>();
        mpFirstConfirmPanel.Create();
        mpFirstConfirmPanel.Open();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnClickBtn_Confirm()
    {
        // Without consent the click does nothing, and no message is shown.
        if (mIsFirstConfirm)
        {
            Close();
            mpLoginManager.startbutton.Open();
        }

    }

    public void BtnSound()
    {
        SoundController.Sound.Click();
    }

    public void OnClickBtn_DetailView()
    {
        Application.OpenURL(CGameClient.GetInst().mUrlTerms);
    }

    public void FirstConfirmChange()
    {
        if (mpFirstConfirmToggle.isOn.Equals(true))
        {

            mIsFirstConfirm = true;

        }
        else
        {

            mIsFirstConfirm = false;
        }
    }

}
