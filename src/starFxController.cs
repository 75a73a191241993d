using UnityEngine;

/// <summary>
/// Star rating effect of the win screen. WinUI sets ea (0 to 3) and enables the component; the
/// stars then appear one after another (each star object plays its own sound when it shows) and
/// the component switches itself off.
/// </summary>
public class starFxController : MonoBehaviour {

	public GameObject[] starFX;
	public int ea;
	public float delay = 0.4f;

	int mCount;
	float mTime;

	void OnEnable()
	{
		mCount = 0;
		mTime = 0f;
	}

	void Update()
	{
		if (mCount >= ea)
		{
			enabled = false;
			return;
		}
		mTime += Time.deltaTime;
		if (mTime >= delay)
		{
			mTime = 0f;
			starFX[mCount].SetActive(true);
			mCount++;
		}
	}
}
