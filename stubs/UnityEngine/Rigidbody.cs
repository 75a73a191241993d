// Stand-in for UnityEngine.Rigidbody (Unity engine): 3D physics is not simulated; forces do nothing.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force) { }
	}
}
