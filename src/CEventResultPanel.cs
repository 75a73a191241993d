/*
 * Result panel for an event entry: callers set a title by type and a message by result code, then
 * show it. Its button only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEventResultPanel : MonoBehaviour
{
    public Text mpMsgText;
    public Text mpEventTitleText;
    public CEventMainUI mpEventMainUI;
    int mType;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetType(int tType)
    {
        mType = tType;

        // Type 0 picks the main event title and type 1 the special event title. Other values leave
        // the title unchanged.
        switch(mType)
        {
            case 0:
                mpEventTitleText.text = "메인 이벤트";
                break;
            case 1:
                mpEventTitleText.text = "스페셜 이벤트";
                break;
        }
    }

    public void OnClickBtn_EventResult()
    {
        Close();
    }

    public void SetMsgText(int tResult)
    {
        // Code 0 sets the entry-complete message and code 1 the failure message. Other codes
        // change nothing.
        switch(tResult)
        {
            case 0:
                mpMsgText.text = "응모 완료";
                break;
            case 1:
                mpMsgText.text = "응모에 실패 하였습니다.";
                break;
        }
    }
    
    public void SetEventMainUI(CEventMainUI tpEventMainUI)
    {
        mpEventMainUI = tpEventMainUI;
    }


}
