/*
 * Wrapper that shows or hides its own object and holds a submit panel, which Create hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEventSubmit : MonoBehaviour
{
    public CEventSubmitPanel mpEventSubmitPanel;

    public void Create()
    {
        mpEventSubmitPanel.Close();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetEventSubmitPanel(CEventSubmitPanel tpEventSubmitPanel)
    {
        mpEventSubmitPanel = tpEventSubmitPanel;
    }
}
