using UnityEngine;

public class DieTimer : MonoBehaviour {

	//일정시간 후 발사체 삭제
	public float dieTime = 0.25f;
	private float bornTime; //총알 발사 시간

	/// <summary>
	/// Restarted on every enable, so a reused object is hidden dieTime seconds after it is
	/// reactivated.
	/// </summary>
	private void OnEnable()
	{
		bornTime = Time.time;
	}

	// Update is called once per frame
	private void Update()
	{
		DestroyMe();

	}


	// 시간이 지난 후 poolManager에 집어 넣음
	private void DestroyMe()
	{
		if (Time.time - bornTime > dieTime)
		{
			this.gameObject.SetActive (false);

		}
	}
}
