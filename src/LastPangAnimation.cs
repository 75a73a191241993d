/*
 * Shows the assigned effect object or hides this component's own object.
 */
using UnityEngine;

public class LastPangAnimation : MonoBehaviour
{

	public GameObject lastPangEffect;
	

	public void PangEffect()
	{
		lastPangEffect.SetActive(true);
	}

	public void SetOffAnimator()
	{
		gameObject.SetActive(false);
	}


}
