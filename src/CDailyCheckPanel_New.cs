/*
 * Stores the CDailyCheck passed to SetDailyCheck alongside a list of content items and the frame
 * object that holds the daily reward list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CDailyCheckPanel_New : MonoBehaviour {

	public CDailyCheck                              mpDailyCheck;
	public List<CDailyCheckContent>                 mpDailyCheckList;
	public GameObject                               mpCheckFrame;	//일차별 보상 리스스트, 활성화바라봄

    void Start () {
		for (int i = 0; i<mpCheckFrame.transform.GetChildCount(); i++) {
		}

	}

    public void SetDailyCheck(CDailyCheck tpDailyCheck)
	{
		mpDailyCheck = tpDailyCheck;
	}

	/// <summary>
	/// 출석체크 생성
	/// </summary>
	public void Create()
	{
		
	}
}
