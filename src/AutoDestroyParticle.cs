using UnityEngine;

public class AutoDestroyParticle : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		DestroyInvoke ();
		
	}
	
	/// <summary>
	/// Destroys this object outright 0.8 seconds after Start, so it is never reused.
	/// </summary>
	public void DestroyInvoke()
	{
		Destroy (gameObject, 0.8f);
	}
}
