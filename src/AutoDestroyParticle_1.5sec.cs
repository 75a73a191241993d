using UnityEngine;

public class AutoDestroyParticle15 : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		DestroyInvoke ();
		
	}
	
	/// <summary>
	/// Destroys this object outright 2 seconds after Start, so it is never reused.
	/// </summary>
	public void DestroyInvoke()
	{
		Destroy (gameObject, 2f);
	}
}
