using UnityEngine;

public class Bullet : MonoBehaviour
{
    //총알 발사체 이동속도
    public int speed = 3;
    //일정시간 후 발사체 삭제
    public float dieTime = 2.0f;

    private float bornTime; //총알 발사 시간


	/// <summary>
	/// Reset on every enable, so a bullet reused from the pool gets a fresh lifetime.
	/// </summary>
	private void OnEnable()
	{
		bornTime = Time.time;
	}

    // Update is called once per frame
    private void Update()
    {
        DestroyBullet();
        MoveBullet();

    }


    // 시간이 지난 후 알약을 poolManager에 집어 넣음
    private void DestroyBullet()
    {
        // The check is strictly greater than, so with dieTime 2 the bullet lasts just over 2
        // seconds.
        if (Time.time - bornTime > dieTime)
        {
            this.gameObject.DestroyAPS();
        }
    }

    // 총알 발사
    private void MoveBullet()
    {
        // 총알를 앞으로 이동
        this.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
    }
}
