/*
 * Fills a list with message rows: gifts from receiveBonusList when mType is 0, and friend messages
 * from msgList when it is 1. init clears the row lists and puts the cursor mNum on the first index
 * when mSortType is 0, or on the last index otherwise; it also resets the height. StartTest then
 * runs ReadMessage, which adds rows from the cursor onward, moving it up or down. StartTest also
 * shows the empty-state object for each row list that is empty. After a server change, rows call
 * MessageDestroy and then StartTest, so the view is rebuilt from the start.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------
/// 메시지 컨텐트 메시지 컨텐트메시지 컨텐트메시지 컨텐트
//-----------------
public class CMessageContent : MonoBehaviour {
    public List<CMessage>   mpMessageList;  //메시지 클래스 리스트(선물)
    public List<CMessage2>  mpMessage2List; //메시지 클래스 리스트(친구초대)

    private Coroutine       co_ReadMessage;

    public CItemPanel       mpItemPanel;

    public GameObject     noItem_Msg;
    public GameObject     noItem_Item;

    /// <summary>
    /// Cursor holding the next index to show. It counts up from 0 when mSortType is 0 and down from
    /// the last index otherwise.
    /// </summary>
    public int mNum;
    public int mType;     //0 : Items , 1 : Friend Invitation

    public void Create () {
        // Must run before the other methods, which use these lists without null checks.
        mpMessageList = new List<CMessage>();
        mpMessage2List = new List<CMessage2>();
    }
    public void SetItemPanel(CItemPanel tpItemPanel){ // ItemPanel 정보 가져옴
        mpItemPanel = tpItemPanel;
    }

    public void StartTest()
    {
        ReadMessage();


        // Each empty-state object follows its own list, so for a content of one mType the other
        // type's object is shown.
        if (mpMessage2List.Count > 0)
        {
            noItem_Msg.SetActive(false);
        }
        else
            noItem_Msg.SetActive(true);



        if (mpMessageList.Count > 0)
        {
            noItem_Item.SetActive(false);
        }
        else
            noItem_Item.SetActive(true);
    }
    private void ReadMessage()
    {
        // Adds at most 30 rows per call. Calling again without init continues from mNum, so 45
        // ascending gifts give rows 0 to 29 and then rows 30 to 44.
        for (int i = 0; i < 30; i++)
        {
            CMessage tpMessage = null;
            CMessage2 tpMessage2 = null;

            //아이템 
            switch (mType){
                case 0:
                    if (CGamePlayerMgr.GetInst().mSortType == 0){
                        // Once the cursor passes the end, the remaining iterations are skipped.
                        // With 3 gifts, rows 0, 1 and 2 are made and 27 iterations do nothing.
                        if (CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList.Length > mNum){
                            tpMessage = CMessageFactory.CMessageCreate(this, CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList[mNum]);
                            tpMessage.mIndex = mNum;
                            tpMessage.SetMessageContent(this);
                            mpMessageList.Add(tpMessage);
                            mNum++;
                            // Each row adds 108 to the height set in init, so 3 rows give 200 +
                            // 324 = 524.
                            GetComponent<RectTransform>().sizeDelta += new Vector2(0, 108);
                        }
                        else{
							continue;
                            
                        }
                    }
                    else{
                        // Descending order stops after index 0. An empty list leaves mNum at -1
                        // from init, so no rows are made.
                        if (0 <= mNum){
                            tpMessage = CMessageFactory.CMessageCreate(this, CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList[mNum]);
                            tpMessage.mIndex = mNum;
                            tpMessage.SetMessageContent(this);
                            mpMessageList.Add(tpMessage);
                            mNum--;
                            GetComponent<RectTransform>().sizeDelta += new Vector2(0, 108);
                        }
                        else
                        {
							continue;
                        }
                    }
                break;

                //친구
            case 1:
                if (CGamePlayerMgr.GetInst().mSortType == 0)
                {
                    if (CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList.Length > mNum)
                    {
                        tpMessage2 = CMessageFactory.CMessageCreate(this, CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList[mNum]);
                        tpMessage2.mIndex = mNum;
                        tpMessage2.SetMessageContent(this);
                        mpMessage2List.Add(tpMessage2);
                        mNum++;
                        GetComponent<RectTransform>().sizeDelta += new Vector2(0, 108);
                    }
                    else
                    {
                        continue;
                    }
                }
                else {
                    if (0 <= mNum) {
                        Debug.Log("b");
                        tpMessage2 = CMessageFactory.CMessageCreate(this, CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList[mNum]);
                        tpMessage2.mIndex = mNum;
                        tpMessage2.SetMessageContent(this);
                        mpMessage2List.Add(tpMessage2);
                        Debug.Log("카운트 : " + mpMessage2List.Count);
                        mNum--;
                        GetComponent<RectTransform>().sizeDelta += new Vector2(0, 108);
                    }
                    else
                    {
                        continue;
                    }
                }
                
                break;
            }
        }
    }
    
    public void MessageDestroy()
    {
        for (int i = 0; i < mpMessageList.Count; i++)
        {
            mpMessageList[i].Destroy();
        }
        for(int i = 0; i < mpMessage2List.Count; i++)
        {
            mpMessage2List[i].Destroy();
        }
        // Resetting after the destroys lets the next StartTest begin again from the first index.
        init();
    }
    public void init()
    {
        mpMessageList.Clear(); //This isn't destroy, but clears
        mpMessage2List.Clear(); 


        switch (mType){

        case 0: //Items
            if (CGamePlayerMgr.GetInst().mSortType == 0){
                mNum = 0;
            }
            else{
                mNum = CGamePlayerMgr.GetInst().mGiftMsgListAns.result.receiveBonusList.Length-1;
            }
            break;

        case 1:  //FriendInvitation
            if (CGamePlayerMgr.GetInst().mSortType == 0){
                mNum = 0;
            }
            else if (CGamePlayerMgr.GetInst().mFriendMsgListAns != null) {
                    mNum = CGamePlayerMgr.GetInst().mFriendMsgListAns.result.msgList.Length - 1;
                    Debug.Log(mNum);
            }
            break;
        }


        // Base size of 531 by 200, before ReadMessage adds 108 per row.
        GetComponent<RectTransform>().sizeDelta = new Vector2(531, 200);
    }
}
