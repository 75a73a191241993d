/*
 * Shows its object, then hides it again after a delay set through Invoke, 0.7 seconds by default.
 */
using UnityEngine;

public class AutoSetActiceFalseObject : MonoBehaviour
{
	public void AutoSetActive(float time = 0.7f)
	{
        gameObject.SetActive(true);
		Invoke ("ActiveFalse", time);
	}
	
	void ActiveFalse()
	{
		gameObject.SetActive (false);
	}
}
