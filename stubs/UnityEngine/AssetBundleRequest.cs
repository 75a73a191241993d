// Stand-in for UnityEngine.AssetBundleRequest (Unity engine): an asset load from a bundle, done at once.
namespace UnityEngine
{
	public class AssetBundleRequest : AsyncOperation
	{
		readonly Object mAsset;

		internal AssetBundleRequest(Object asset)
		{
			mAsset = asset;
			mDone = true;
			mProgress = 1f;
		}

		public Object asset { get { return mAsset; } }
	}
}
