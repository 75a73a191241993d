// Stand-in for UnityEngine.Collider (Unity engine): a 3D collider; 3D physics is not simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}
}
