// Stand-in for UnityEngine.Physics (Unity engine): 3D physics is not simulated; queries find nothing.
namespace UnityEngine
{
	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
	}
}
