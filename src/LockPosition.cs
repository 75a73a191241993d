using UnityEngine;

public class LockPosition : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Sets the world rotation to identity every frame, undoing any parent rotation.
		transform.rotation = Quaternion.Euler (0, 0, 0);
	}
}
