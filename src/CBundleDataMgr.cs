using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the asset bundles and the stage map texts read at start-up. CMapDataMgr is the older copy
/// of this manager with a single bundle; nothing uses it, and every caller goes through this one.
/// </summary>
public class CBundleDataMgr {

	private static CBundleDataMgr mpInstance;

	/// <summary>
	/// Map texts in stage order: index level-1 holds stage level.
	/// </summary>
	public List<TextAsset>	mMapTextList;

    public AssetBundle bundleManifest;
    public AssetBundle[] bundle;

	/// <summary>
	/// Platform bundle folder, e.g. "&lt;urlAssetBundle&gt;Android/"; bundle names are appended to it.
	/// </summary>
	public string mBundleUrl;


	private CBundleDataMgr()
	{
		mpInstance = null;
	}

	public static CBundleDataMgr GetInst()
	{
		if (mpInstance == null)
		{
			mpInstance = new CBundleDataMgr();
		}

		return mpInstance;
	}

	/// <summary>
	/// Replaces the text list with an empty one and drops earlier entries. The bundle fields are
	/// left unchanged.
	/// </summary>
	public void Create()
	{
		mMapTextList = null;
		mMapTextList = new List<TextAsset>();
	}
}
