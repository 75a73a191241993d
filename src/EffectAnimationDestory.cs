/*
 * Helpers that destroy or hide this object or its parent. DestroyInvoke destroys this object after
 * 0.4 seconds, and SetOff_parent hides the parent.
 */
using UnityEngine;

public class EffectAnimationDestory : MonoBehaviour {

	public void DestoryObject()
	{
		Destroy (this.gameObject);
	}

	public void DestoryObjectParent()
	{
		Destroy (transform.parent.gameObject);
	}

	public void DestroyInvoke()
	{
		Destroy(this.gameObject,0.4f);
	}

	public void SetOff()
	{
		gameObject.SetActive(false);
	}

	public void SetOff_parent()
	{
		if(transform.parent.gameObject)	transform.parent.gameObject.SetActive(false);
		else							gameObject.SetActive(false);
	}
}
