/*
 * Watches a gift list scrollbar. When the mouse button is released with the bar at exactly 0, it
 * calls StartTest on the linked panel's content.
 */
using UnityEngine.UI;
using UnityEngine;

public class CMessageScrollbar : MonoBehaviour
{
    Touch tempTouchs;

    public Scrollbar mpScrollbar;
    public CItemPanel mpItemPanel;
    public int mType;

    public void Create()
    {
        mpScrollbar = this.gameObject.GetComponent<Scrollbar>();
        mpScrollbar.value = 1f;

    }
    public void SetItemPanel(CItemPanel tpItemPanel)
    {
        mpItemPanel = tpItemPanel;
    }
    void Update()
    {
        if (mpScrollbar != null)
        {
            if (Input.GetMouseButtonUp(0) && mpScrollbar.value == 0)
            {
                // Moving the bar off 0 stops the next release from firing again until the bar
                // returns to 0.
                mpScrollbar.value = 0.1f;
                mpItemPanel.mpMessageContent.StartTest();
            }
        }
    }
    public void init()
    {
        mpScrollbar.value = 1;
    }
}
