/*
 * Fills a scrolling container with one CPatchContent row per patch notice in the login answer,
 * sizing the container to fit. Rows are built once and kept; Open, Close and Destroy do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CNoticePatchContent : MonoBehaviour
{
    public CNoticePatchMold mpNoticePatchMold;
    public List<CPatchContent> mpPatchContentList;
    #region create/destroy
    public void Create()
    {
        // Rows are only built while the list is empty, so a second Create keeps the rows already
        // made.
        if (mpPatchContentList.Count <= 0)
        {
            mpPatchContentList = new List<CPatchContent>();
            // Height is 78 units per notice, so 4 notices give 312; the width delta stays 0.
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, 78 * CGamePlayerMgr.GetInst().mLoginAns.result.notice2List.Length);
            for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.notice2List.Length; ++i)
            {
                var CPatchContent = Instantiate(CGamePFDataMgr.GetInst().PFPatchContent);
                CPatchContent.transform.SetParent(this.transform);
                // Each row copies its notice's fields when it is created, so later changes to the
                // login answer are not reflected.
                CPatchContent.SetPatchContent(CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[i]);
                mpPatchContentList.Add(CPatchContent);
            }
        }
    }
    #endregion
    #region  function
    public void Open()
    {
    }
    public void Destroy()
    {

    }
    public void Close()
    {

    }
    #endregion
    #region Invoke
    public void SetNoticePatchMold(CNoticePatchMold tpNoticePatchMold)
    {
        mpNoticePatchMold = tpNoticePatchMold;
    }
    #endregion

}
