/*
 * Hosts the patch notice list: Create links it to its child CNoticePatchContent and builds the
 * rows, and Open marks the newest notice as seen.
 */
using UnityEngine;
using UnityEngine.UI;


public class CNoticePatchMold : MonoBehaviour
{
    public MainManager mpMainManager;
    public CNoticePatchContent mpNoticePatchContent;

    #region create/destroy
    public void Create()
    {
        // Takes the first CNoticePatchContent found on this object or its active children.
        mpNoticePatchContent = this.gameObject.GetComponentInChildren<CNoticePatchContent>();
        mpNoticePatchContent.SetNoticePatchMold(this);
        mpNoticePatchContent.Create();
    }
    #endregion
    #region  function
    public void Open()
    {
        this.gameObject.SetActive(true);     
        if (CGamePlayerMgr.GetInst().mLoginAns.result.notice2List.Length >0)
        {
            // CNoticeEventMold.Open compares against this saved regTime to decide whether to show
            // its new marker.
            PlayerPrefs.SetString("Patch", CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[0].regTime);
        }
        // Needs mpMainManager to be set through SetMainManager before Open runs.
        mpMainManager.mpNoticeEventMold.NewPanelClose();
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    #endregion
    #region Invoke
    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }
    #endregion
}
