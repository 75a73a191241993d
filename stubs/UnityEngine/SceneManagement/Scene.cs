// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): a loaded scene, by name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; }

		internal Scene(string name) { this.name = name; }
	}
}
