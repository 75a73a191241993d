// Stand-in for UnityEngine.Advertisements.ShowResult (the Unity Ads service).
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
