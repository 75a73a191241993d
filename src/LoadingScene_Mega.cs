/*
 * Same loading screen as the regular battle loader, except that its bundle walk only fetches,
 * caches and releases each bundle in the manifest and extracts no prefab. StartLoad still waits
 * for that walk before loading PlayScene with activation held. Update releases PlayScene and adds
 * PlayScene_UI once 5.5 seconds have passed and the load exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class LoadingScene_Mega : MonoBehaviour {
	
	AsyncOperation async;
	AsyncOperation async2;
	bool IsLoadGame;
	bool IsUILoaded;
	
	public float fTime;
	public GameObject tip;
	int monNum;
	
	// Use this for initialization
	void Start () {
		fTime = 0f;
		StartCoroutine("StartLoad", "PlayScene");
		
		if (CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel % 10 == 0) {
			tip.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			tip.transform.GetChild (UnityEngine.Random.Range(0, tip .transform.childCount)).gameObject.SetActive (true);
		}
		
	}
	void Update () {
		fTime += Time.deltaTime;
		
		if (fTime >= 5.5f && async != null && !IsUILoaded) {
			// The flag is set before activation here, so the block still runs once.
			IsUILoaded = true;
			async.allowSceneActivation = true;
			SceneManager.LoadScene ("PlayScene_UI", LoadSceneMode.Additive);
		}
	}
	
	public IEnumerator StartLoad(string sceneName)
	{
		CGamePFDataMgr.GetInst().CreateCharacter (CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
		yield return StartCoroutine (MainStart());
		
		async = SceneManager.LoadSceneAsync(sceneName);
		async.allowSceneActivation = false;
		
		if (!IsLoadGame)
		{
			IsLoadGame = true;
			
			while (async.progress < 0.9f)
			{
				yield return true;
			}
		}
		
	}
	
	IEnumerator MainStart() {
		SetMonsterNumber ();
		AssetBundleManifest manifest = CBundleDataMgr.GetInst().bundleManifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
		string[] assetBundleNames = manifest.GetAllAssetBundles();
		CBundleDataMgr.GetInst().bundle = new AssetBundle[assetBundleNames.Length];
		
		{
			int BundleCount = 0;
			while (BundleCount < assetBundleNames.Length) {
				// Each pass fetches by name and manifest hash, refreshing the cache, then marks
				// the bundle used and unloads it with false; no asset is read from it first.
				WWW www = WWW.LoadFromCacheOrDownload(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
				yield return www;
				CBundleDataMgr.GetInst ().bundle [BundleCount] = www.assetBundle;
				
				Caching.MarkAsUsed (CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
				CBundleDataMgr.GetInst ().bundle [BundleCount].Unload (false);
				
				Resources.UnloadUnusedAssets ();
				yield return new WaitForEndOfFrame ();
				www.Dispose ();
				
				BundleCount++;
			}
		}
	}
	
	void SetMonsterNumber() {
		int tStage = 1;
		if (CGamePlayerMgr.GetInst ().mEventType == 0) {
			tStage = CGamePlayerMgr.GetInst ().mLoginAns.result.info.currentLevel;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 1) {
			tStage = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 2) {
			tStage = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 3) {
			tStage = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 4) {
			tStage = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].stage;
		}
		// Last digit of the stage, for example 46 gives 6. A stage ending in 0 becomes 10 below
		// 250 and 11 from 250 up, with no higher tier here.
		monNum = (tStage - ((tStage/10) * 10));
		if (tStage % 10 > 0) {
		} else if (tStage < 250) {
			monNum = 10;
		} else if (tStage >= 250) {
			monNum = 11;
		}
	}
}
