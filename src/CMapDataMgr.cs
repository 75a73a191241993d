/*
 * Lazily created singleton that holds map text assets and two asset bundle references; Create
 * replaces the map list with a new empty list.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CMapDataMgr {

	private static CMapDataMgr mpInstance;

	public List<TextAsset>	mMapTextList;

    public AssetBundle bundleManifest;
    public AssetBundle bundle;


	private CMapDataMgr()
	{
		mpInstance = null;
	}

	public static CMapDataMgr GetInst()
	{
		if (mpInstance == null)
		{
			mpInstance = new CMapDataMgr();
		}

		return mpInstance;
	}

	public void Create()
	{
		mMapTextList = null;
		mMapTextList = new List<TextAsset>();
	}
}
