/*
 * Hides its own object when SetOffAnimator is called, deactivating it rather than destroying it.
 */
using UnityEngine;

public class BlockDestroyAnimation : MonoBehaviour
{
	public void SetOffAnimator()
	{
		gameObject.SetActive (false);
	}
}
