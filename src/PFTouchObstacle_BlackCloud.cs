using UnityEngine;

/// <summary>
/// Root of a touch obstacle prefab (black cloud or slime) that CObstacleManager drifts across the
/// board. The root carries the Animation the manager enables; the touch count lives in obs, whose
/// Pobj is this root.
/// </summary>
public class PFTouchObstacle_BlackCloud : MonoBehaviour {

	public ObstacleTouch obs;
}
