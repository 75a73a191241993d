/*
 * Represents one event pop-up: it holds its saved record, shows its image and opens the record's
 * link. Closing it, by either button, calls the owning mold's StartNextEvent before destroying the
 * object, so the mold advances its queue.
 */
using System.Text;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CEventPopupPanel : CMold
{
    public int tIndex;
    public CEventPopupSave mEventPopupSave;
    public string mUrl;
    public Image mpPopupImg;
    public CEventPopUpMold mEventPopUpMold;

    public Text mpPeriod;
    public Text mpStage;

    public void SetEventPopUpMold(CEventPopUpMold tEventPopUpMold)
    {
        mEventPopUpMold = tEventPopUpMold;
    }

    /// <summary>
    /// A cached file EventPopUp_&lt;Index&gt;.png (as CGameClient saves it) in the temp cache is used when present. Otherwise
    /// the image is fetched from ImgUrl.
    /// </summary>
    public void SetImage()
    {
        Open();
        StringBuilder SB = new StringBuilder();

        SB.Append(Application.temporaryCachePath);
        SB.Append("/EventPopUp_");
        SB.Append(mEventPopupSave.Index);
        SB.Append(".png");

        string tempPath = SB.ToString();
        bool fileExits = File.Exists(tempPath);

        if (fileExits)
        {
            byte[] bytes = File.ReadAllBytes(tempPath);

            // A 0x0 texture is enough because LoadImage resizes it to the decoded image.
            Texture2D texture2D = new Texture2D(0, 0, TextureFormat.ARGB32, false);

            texture2D.LoadImage(bytes);

            Rect rect = new Rect(0, 0, texture2D.width, texture2D.height);

            // The sprite covers the whole texture, pivoted at its centre, at 100 pixels per unit.
            mpPopupImg.sprite = Sprite.Create(texture2D, rect, new Vector2(0.5f, 0.5f), 100f);

            // Stage and period texts come from the player manager. They are filled only on this
            // cached-file path, and only when the record's stage is above zero.
            if(mEventPopupSave.stage > 0)
            {
                mpStage.text = CGamePlayerMgr.GetInst().mSnsEventStage.ToString();
                mpPeriod.text = CGamePlayerMgr.GetInst().mSnsEventPeriod;
            }
        }
        else
        {
            CGameClient.GetInst().Sprite_(mEventPopupSave.ImgUrl, this, mpPopupImg);
        }

    }

    public void OnClickbtn_Close()
    {
        Destroy(); 
    }

    public void OnClickbtn_TodayClose()
    {
        Debug.Log("OnClickbtn_TodayClose");      
        // Stores today's yyyyMMdd in the record under its Index key, which makes the mold skip
        // this pop-up until the day changes.
        mEventPopupSave.ToDay = System.DateTime.Now.ToString("yyyyMMdd");
        PlayerPrefs.SetString("EventPopUp_"+ mEventPopupSave.Index, JsonUtility.ToJson(mEventPopupSave));
        Destroy();
    }

    public void OnClickbtn_url()
    {
        Debug.Log("mUrl");
        Application.OpenURL(mEventPopupSave.url);
    }

    public void Destroy()
    {
        mEventPopUpMold.StartNextEvent();
        Destroy(gameObject);
    }
}
