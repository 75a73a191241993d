/*
 * One egg cell in the seven-day event. Create must run first, because OffAni and OnAni use the
 * animator it stores.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEggDay : MonoBehaviour {

	private Animator mpAnimator;

	public void Create()
	{
		mpAnimator = gameObject.GetComponent<Animator> ();
	}

	public void Open()
	{
		gameObject.SetActive (true);
	}

	public void Close()
	{
		gameObject.SetActive (false);
	}

	public void OffAni()
	{
		 // OffAni makes the image opaque and stops its animator; OnAni sets the alpha to zero and
		 // enables the animator again.
		 gameObject.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
		mpAnimator.enabled = false;
	}
	public void OnAni()
	{
		gameObject.GetComponent<Image> ().color = new Color (255, 255, 255, 0);
		mpAnimator.enabled = true;
	}

}
