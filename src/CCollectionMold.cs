/*
 * Slides the collection screen in and out and pages through three lists. OpenMove calls UIBackUP,
 * activates the object, tweens it to x 0 over 0.4 seconds and fills the robot collection.
 * CloseMove tweens it to x 7.2, closes an open set-effect panel and calls UIBackOff. Close
 * deactivates the object once that tween completes. SetMainManager must run before either move.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCollectionMold : MonoBehaviour {

	public MainManager mpMainManager;
    public CRobotCollectionItem mpRobbotCollection;
    public GameObject[] dralelorList;
    public int listN;

    void Start ()
    {
		
	}

	public void Create()
	{
		mpRobbotCollection.Create();
	}

	public void SetMainManager(MainManager tpMainManager)
	{
		mpMainManager = tpMainManager;
	}

	/// <summary>
	/// 활성화 상태에서 움직이기
	/// </summary>
	public void OpenMove() 
	{
		mpMainManager.UIBackUP();
		// Open runs before the tween so the object is already active when it starts moving.
		Open();
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", 0.4f));
        Create();
    }
	/// <summary>
	/// 활성화
	/// </summary>
	public void Open()
	{
		mpMainManager.OptionClose();
		gameObject.SetActive(true);
	}
	/// <summary>
	/// oncomplete-> Close()-> 비활성화
	/// </summary>
	public void CloseMove()
	{
        SoundController.Sound.Click();
        // iTween calls the method named by oncomplete, Close, on this object when the slide ends,
        // so renaming Close breaks the deactivation.
        iTween.MoveTo(gameObject, iTween.Hash("x", 7.2, "time", 0.4f, "oncomplete", "Close"));
        if (mpRobbotCollection.mpRobotSetEffectPanel.gameObject.activeInHierarchy)
        {
            mpRobbotCollection.mpRobotSetEffectPanel.OnClick_Close();
        }
		mpMainManager.UIBackOff();
    }
	/// <summary>
	/// 비활성화
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}

    public void OnClick_moveNext()
    {
        // listN wraps within 0 to 2, e.g. next from 2 gives 0. dralelorList needs three entries.
        listN++;
        if (listN < 0)
        {
            listN = 2;
        }
        if (listN >2)
        {
            listN = 0;
        }
        ListMovingSet(listN);
    }
    public void OnClick_movePrev()
    {
        // Going back from 0 gives -1, which wraps to 2.
        listN--;
        if (listN < 0)
        {
            listN = 2;
        }
        if (listN > 2)
        {
            listN = 0;
        }
        ListMovingSet(listN);
    }
    /// <summary>
    /// Exactly one of the three entries is made active. A value outside 0 to 2 changes nothing.
    /// </summary>
    void ListMovingSet(int m)
    {
        if (m == 0)
        {
            dralelorList[0].SetActive(true);
            dralelorList[1].SetActive(false);
            dralelorList[2].SetActive(false);
        }
        else if (m == 1)
        {
            dralelorList[1].SetActive(true);
            dralelorList[0].SetActive(false);
            dralelorList[2].SetActive(false);
        }
        else if (m == 2)
        {
            dralelorList[2].SetActive(true);
            dralelorList[1].SetActive(false);
            dralelorList[0].SetActive(false);
        }
    }
}
