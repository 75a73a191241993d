/*
 * A message list tab that passes its mType to a scrollbar and a content view. Create links both to
 * this panel and builds them. It must run before Open, which activates the panel and then calls
 * init and StartTest.
 */
using UnityEngine;

public class CItemPanel : MonoBehaviour
{
    public CMessageScrollbar mpMessageScrollbar;
    public CMessageContent mpMessageContent;
    public CMessageMold mpMessageMold;
    public int mType = 0;

    public void SetMessageMold(CMessageMold tpMessageMold)
    {
        mpMessageMold = tpMessageMold;
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        mpMessageScrollbar.init();
        mpMessageContent.StartTest();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Create()
    {
        mpMessageScrollbar.SetItemPanel(this);
        // mType is copied before each Create call so that both children build for this panel's
        // type.
        mpMessageScrollbar.mType = mType;
        mpMessageScrollbar.Create();

        mpMessageContent.SetItemPanel(this);
        mpMessageContent.mType = mType;
        mpMessageContent.Create();
    }
}
