/*
 * Base MonoBehaviour for panels that shows and hides its own GameObject through overridable Open
 * and Close.
 */
using UnityEngine;

public class CMold : MonoBehaviour {

	public CMold()
	{
	}
	public virtual void Open()
	{
		if(gameObject)
		{
			gameObject.SetActive(true);
		}
	}
	public virtual void Close()
	{
		if(gameObject)
		{
			gameObject.SetActive(false);
		}
	}


}
