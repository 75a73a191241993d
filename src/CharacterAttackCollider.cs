/*
 * When a Monster-tagged collider enters, this schedules the public Destroy by name, which removes
 * the parent object 0.15 seconds later.
 */
using UnityEngine;

public class CharacterAttackCollider : MonoBehaviour {

	public void Destroy()
	{
		Destroy (transform.parent.gameObject);
	}
	void OnTriggerEnter2D(Collider2D tCollider)
	{
		if(tCollider.CompareTag("Monster"))
		{
			Invoke("Destroy",0.15f);
		}
	}
}
