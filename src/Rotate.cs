/*
 * Spins the object about its Y axis at 100 degrees per second, keeping the X and Z angles it had
 * at Start.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	private Vector3 angle;

	private void Start()
	{
		angle = base.transform.eulerAngles;
	}

	private void Update()
	{
		angle.y += Time.deltaTime * 100f;
		base.transform.eulerAngles = angle;
	}
}
