/*
 * Declares a MonoBehaviour whose only method, TestSVN, does nothing.
 */
using UnityEngine;


public class TestSVNscript : MonoBehaviour 
{
	public void TestSVN()
	{
	}
}
