/*
 * Shows one patch notice row: SetPatchContent copies a notice's id, highlight flag, date, message
 * and link, and the link button opens that URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPatchContent : MonoBehaviour {
    public Text mpDate;
    public Text mpContent;
    public GameObject mpLink;
    string mUrl;
    public int mId;
    public int mIndex;
    public void Open()
    {
        this.gameObject.SetActive(true);
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    public void Create()
    {

    }
    public void SetPatchContent(LoginResult.Notice2List tpNotice2List)
    {
        mId = tpNotice2List.id;
        mIndex = tpNotice2List.isHighlight;
        // Only the part before the first '-' is used; it is parsed as an integer and regrouped, so
        // "12345678" shows as "1234-56-78", and a non-numeric part makes int.Parse throw.
        string[] sDate = tpNotice2List.regTime.Split('-');
        mpDate.text = int.Parse(sDate[0]).ToString("####-##-##");
        
       
        // Only isHighlight equal to 1 wraps the message in a rich-text color tag; any other value
        // shows plain text.
        if(tpNotice2List.isHighlight ==1)
        {
            mpContent.text = "<color=#67FF2BFF>"+tpNotice2List.msg+"</color>";
        }
        else
        {
            mpContent.text = tpNotice2List.msg;
        }
        mUrl = tpNotice2List.link;
        // The link button shows whenever the link is anything other than the empty string.
        if (mUrl != string.Empty)
        {
            mpLink.SetActive(true);
        }
        else
        {
            mpLink.SetActive(false);
        }
    }
    public void Destroy()
    {
        Destroy(this.gameObject);
    }

    public void OnClickBtn_Link()
    {
        // Opens the URL stored by the last SetPatchContent call.
        Application.OpenURL(mUrl);
    }
}
