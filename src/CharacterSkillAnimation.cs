/*
 * SetActiveFalse hides the parent object, and this object with it.
 */
using UnityEngine;

public class CharacterSkillAnimation : MonoBehaviour {

	public void SetActiveFalse()
	{
		transform.parent.gameObject.SetActive(false);
	}

}
