/*
 * Gates progress behind a consent toggle: the toggle's change handler records its state in a
 * private flag, and the confirm button reads that flag. With consent it closes this screen and
 * opens and initialises the LoginManager's name-creation screen; without it, it only logs a
 * message. Create must run before use so that the child panel is found, shown and slid into place.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDataLostConfirmMold : MonoBehaviour
{
    public LoginManager mpLoginManager;

    bool mIsDataLostConfirm = false;
    public Toggle mpDataLostConfirmToggle;
    public CDataLostConfirmPanel mpDataLostConfirmPanel;

    public void Create()
    {
        mpDataLostConfirmPanel = GetComponentInChildren<CDataLostConfirmPanel>();
        mpDataLostConfirmPanel.Open();
        mpDataLostConfirmPanel.Create();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetLoginManager(LoginManager tpLoginManager)
    {
        mpLoginManager = tpLoginManager;
    }

    public void OnClickBtn_Confirm()
    {
        Debug.Log("ConfirmBtn");
        // The flag only changes through DataLostConfirmChange, so it stays false until the
        // toggle's change event has fired at least once.
        if (mIsDataLostConfirm)
        {
            Debug.Log("약관동의 확인");
            Close();
            mpLoginManager.mpNameCreateMold.Open();
            mpLoginManager.mpNameCreateMold.Create();

        }
        else
        {
            Debug.Log("약관에 동의 하지않았음");
        }
    }

    public void OnClickBtn_DetailView()
    {
        Debug.Log("DetailViewBtn");
    }

    public void DataLostConfirmChange()
    {
        if (mpDataLostConfirmToggle.isOn.Equals(true))
        {
            Debug.Log("약관동의");
            mIsDataLostConfirm = true;
        }
        else
        {
            Debug.Log("약관에 동의 하지않음");
            mIsDataLostConfirm = false;
        }
    }
}
