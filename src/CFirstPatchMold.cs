/*
 * Shows the highlighted patch notice from the login answer once per notice time. Every path ends
 * in MainManager.StartDayEvent, either directly or when the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFirstPatchMold : CMold
{
    public Text mpContent;
    public MainManager mpMainManager;
    private string mUrl;
    private bool mIsBool;

    public void SetContent()
    {
        for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.notice2List.Length; i++)
        {
            // Only the first notice with isHighlight 2 is considered, and the break ends the scan.
            if (CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[i].isHighlight == 2)
            {
                mIsBool = true;
                // The stored regTime is written before the popup opens, so the same notice is
                // shown only once on this device.
                if(PlayerPrefs.GetString("FirstPatch") != CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[i].regTime)
                {

                    mpContent.text = CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[i].msg;
                    PlayerPrefs.SetString("FirstPatch", CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[i].regTime);
                    mUrl = CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[i].link;
                    SoundController.Sound.Click();

                    Open();
                }
                else
                {
                    mpMainManager.StartDayEvent();
                }
                break;
            }
        }

        // Without any highlighted notice the day event starts at once.
        if (!mIsBool)
        {
            mpMainManager.StartDayEvent();
        }
    }

    public override void Close()
    {
        // Closing always starts the day event before the base close runs.
        mpMainManager.StartDayEvent();
        base.Close();
    }

    public void OnClickBtnURL()
    {
        Application.OpenURL(mUrl);
    }
}
