/*
 * Loading indicator whose startDestroy removes its own GameObject one frame later through a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CServerLoadingMold : MonoBehaviour {

	public void startDestroy()
	{
		StartCoroutine(Destroy());
	}

	IEnumerator Destroy()
	{
		yield return null;
		Destroy (gameObject);
	}
}
