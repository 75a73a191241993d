/*
 * Holds empty Unity Start and Update callbacks that do nothing.
 */
using UnityEngine;

public class FirstClearReward : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
