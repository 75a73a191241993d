using UnityEngine;

/// <summary>
/// Serializable, so all spiral parameters can be edited together as one block in the Inspector.
/// </summary>
[System.Serializable]
public struct SpiralSettings
{
	public int numArms; //number of arms in the spiral: 3 will give you a 3-armed spiral
	public int numPPA; //number of particles per arm -- plain and simple
	public float partSep; //lower values will lead to a larger particle size
	public float turnDist; //larger values will lead to a tighter arm twist
	public float vertDist; //larger values will lead to a more stretched particle arc vertically
	public float originOffset; //larger values will make the arms start farther out from center
	public float turnSpeed; //controls how fast the galaxy spins -- use a negative value to turn the other way
	public float fade; //how fast the particles lose their initial velocity and just orbit
	public float size;
}
