using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the reward image, reward text, day label and check mark of one day's check-in entry.
/// </summary>
public class CDailyCheckContent : MonoBehaviour {

	public Image                               mpRewardImage;    /// <summary> 보상 이미지 </summary>
	public Text                                mpRewardText;     /// <summary> 보상 텍스트 </summary>
	public Text                                mpDayNum;         /// <summary> x일차 </summary>
	public GameObject                          mpRewardCheck;    /// <summary> 보상 체크 </summary> 

	/// <summary>
	/// 출첵 바인딩 설정
	/// </summary>
	public void SetDailyCheck()
	{
	}
	
}
