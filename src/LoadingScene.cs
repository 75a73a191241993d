/*
 * Prepares the battle scene. It shows one loading tip and builds the selected character. It then
 * walks every asset bundle in the manifest held by CBundleDataMgr, pulls a few prefabs into
 * CGamePlayerMgr, and only then starts loading PlayScene with activation held back. StartLoad runs
 * MainStart to its end before the scene load begins, and MainStart calls SetMonsterNumber first
 * because monNum picks the monster prefab. Update releases PlayScene and adds PlayScene_UI once
 * 5.5 seconds have passed and the scene load exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class LoadingScene : MonoBehaviour {

	/// <summary>
	/// Load of PlayScene; it stays null until MainStart finishes, which holds Update back even
	/// after 5.5 seconds.
	/// </summary>
	AsyncOperation async;
	AsyncOperation async2;
	bool IsLoadGame;
	/// <summary>
	/// Set once PlayScene_UI has been requested, so the additive load happens a single time.
	/// </summary>
	bool IsUILoaded;

	public float fTime;
	public GameObject tip;
	/// <summary>
	/// Index chosen by SetMonsterNumber and read by the monsters switch in MainStart.
	/// </summary>
	int monNum;

	// Use this for initialization
	void Start () {
		fTime = 0f;
		StartCoroutine("StartLoad", "PlayScene");
		
		// Every tenth level shows the first tip child; other levels pick any child, because the
		// int overload of Random.Range excludes its upper bound. The tip object needs at least one
		// child.
		if (CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel % 10 == 0) {
			tip.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			tip.transform.GetChild (UnityEngine.Random.Range(0, tip .transform.childCount)).gameObject.SetActive (true);
		}

	}
	void Update () {
		fTime += Time.deltaTime;
		
		// Both conditions are needed, because after 5.5 seconds the load may still be inside
		// MainStart with async null. Turning activation on lets the held PlayScene finish, and
		// PlayScene_UI is added in Additive mode so it joins the loaded scenes instead of
		// replacing them.
		if (fTime >= 5.5f && async != null && !IsUILoaded) {
			async.allowSceneActivation = true;
			SceneManager.LoadScene ("PlayScene_UI", LoadSceneMode.Additive);
			IsUILoaded = true;
		}
	}

	public IEnumerator StartLoad(string sceneName)
	{
		// The character is created from the login answer's id before any bundle is touched.
		CGamePFDataMgr.GetInst().CreateCharacter (CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);
		// Waiting on the nested coroutine keeps the scene load from starting until every bundle
		// has been fetched and released.
		yield return StartCoroutine (MainStart());

		async = SceneManager.LoadSceneAsync(sceneName);
		// With activation off, Unity holds the scene inactive and its progress stops at 0.9;
		// Update turns activation on later.
		async.allowSceneActivation = false;

		// The loop only yields frames until the load reaches the 0.9 hold point, after which the
		// coroutine ends.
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
		// The manifest's bundle names and hashes drive both branches, and the shared bundle array
		// gets one slot per name.
		AssetBundleManifest manifest = CBundleDataMgr.GetInst().bundleManifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
		string[] assetBundleNames = manifest.GetAllAssetBundles();
		CBundleDataMgr.GetInst().bundle = new AssetBundle[assetBundleNames.Length];
			
		// Ids above 1000 mark a networked opponent: this branch extracts only that prefab from the
		// netchar bundle and loads no player character or monster.
		if (CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId > 1000) {
			int BundleCount = 0;
			while (BundleCount < assetBundleNames.Length) {
				// The URL is the stored base plus the bundle name; with the manifest hash, Unity
				// reuses a cached copy whose hash matches and downloads otherwise.
				WWW www = WWW.LoadFromCacheOrDownload(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
				yield return www;
				CBundleDataMgr.GetInst ().bundle [BundleCount] = www.assetBundle;
				
				if (assetBundleNames [BundleCount].Equals("netchar")) {
					AssetBundleRequest request = null;
					// Ids 1002 to 1010 each name one NetCharacter prefab, which becomes
					// mNetEnemyChar.
					switch (CGamePlayerMgr.GetInst().mLoginAns.result.info.net_EnemySelectedCharId) {
					case 1002: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Cro", typeof(GameObject));
							break;
						}
					case 1003: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Hani", typeof(GameObject));
							break;
						}
					case 1004: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Bolt", typeof(GameObject));
							break;
						}
					case 1005: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Magic", typeof(GameObject));
							break;
						}
					case 1006: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Brain", typeof(GameObject));
							break;
						}
					case 1007: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Maru", typeof(GameObject));
							break;
						}
					case 1008: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Navy", typeof(GameObject));
							break;
						}
					case 1009: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Rover", typeof(GameObject));
							break;
						}
					case 1010: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("NetCharacter_Gold", typeof(GameObject));
							break;
						}
					}
					yield return request;
					CGamePlayerMgr.GetInst().mNetEnemyChar = request.asset as GameObject;
				}

				// Each bundle is marked as used in the cache, then unloaded with false, so its
				// data is freed while objects already taken from it, like the prefab stored above,
				// stay alive. Unused resources are swept, and one frame end passes before the WWW
				// is disposed.
				Caching.MarkAsUsed (CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames [BundleCount], manifest.GetAssetBundleHash(assetBundleNames [BundleCount]));
				CBundleDataMgr.GetInst ().bundle [BundleCount].Unload (false);
				Resources.UnloadUnusedAssets ();
				yield return new WaitForEndOfFrame ();
				www.Dispose ();

				BundleCount++;
			}
		} else {
			int BundleCount = 0;
			while (BundleCount < assetBundleNames.Length) {
				WWW www = WWW.LoadFromCacheOrDownload(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
				yield return www;
				CBundleDataMgr.GetInst ().bundle [BundleCount] = www.assetBundle;

				// The hero id must be a key in mDICCharInfo. A slot count above 3 picks the
				// "_Dralelor" prefab, otherwise the plain one.
				if (assetBundleNames [BundleCount] == "char_0") {
					AssetBundleRequest request = null;
					// Each id checks the slotCnt of that same id: for example, id 1005 with
					// slotCnt 4 loads PFCharacter_Magic_Dralelor, and with slotCnt 3 loads
					// PFCharacter_Magic.
					switch (CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId) {
					case 1002: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1002].slotCnt > 3){
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Cro_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Cro", typeof(GameObject));
							}
							break;
						}
					case 1003: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1003].slotCnt > 3){
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Hani_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Hani", typeof(GameObject));
							}
							break;
						}
					case 1004: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1004].slotCnt > 3){
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Bolt_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Bolt", typeof(GameObject));
							}
							break;
						}
					case 1005: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1005].slotCnt > 3){
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Magic_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Magic", typeof(GameObject));
							}
							break;
						}
					case 1006: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1006].slotCnt > 3){
								request = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("PFCharacter_Brain_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("PFCharacter_Brain", typeof(GameObject));
							}
							break;
						}
					case 1007: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1007].slotCnt > 3){
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Maru_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Maru", typeof(GameObject));
							}
							break;
						}
					case 1008: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1008].slotCnt > 3){
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Navy_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Navy", typeof(GameObject));
							}
							break;
						}
					case 1009: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1009].slotCnt > 3){
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Rover_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("PFCharacter_Rover", typeof(GameObject));
							}
							break;
						}
					case 1010: {
							if(CGamePlayerMgr .GetInst().mDICCharInfo [1010].slotCnt > 3){
								request = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("PFCharacter_Gold_Dralelor", typeof(GameObject));
							} else {
								request = CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("PFCharacter_Gold", typeof(GameObject));
							}
							break;
						}
					}
					yield return request;
					CGamePlayerMgr.GetInst ().mSelectChar = request.asset as GameObject;
				}

				if (assetBundleNames [BundleCount].Equals("monsters")) {
					AssetBundleRequest request = null;
					// Several indices share a prefab: 0 and 8 both load Monster9_spider, and 5 and
					// 7 both load Monster5_gon. Indices 10 to 12 are the tiers for stages ending
					// in 0.
					switch (monNum) {
					case 0: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster9_spider", typeof(GameObject));
							break;
						}
					case 1: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster1_lord", typeof(GameObject));
							break;
						}
					case 2: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster2_alri", typeof(GameObject));
							break;
						}
					case 3: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster3_montoon", typeof(GameObject));
							break;
						}
					case 4: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster4_ggebi", typeof(GameObject));
							break;
						}
					case 5: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster5_gon", typeof(GameObject));
							break;
						}
					case 6: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster6_bigdragon", typeof(GameObject));
							break;
						}
					case 7: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster5_gon", typeof(GameObject));
							break;
						}
					case 8: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster9_spider", typeof(GameObject));
							break;
						}
					case 9: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster10_golri", typeof(GameObject));
							break;
						}
					case 10: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster8_one", typeof(GameObject));
							break;
						}
					case 11: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster9_Boss", typeof(GameObject));
							break;
						}
					case 12: {
							request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ("Monster_BigBoss", typeof(GameObject));
							break;
						}
					}
					yield return request;
					CGamePlayerMgr.GetInst().mMonster = request.asset as GameObject;
				}
				
				// Same release order as the network branch: mark in cache, unload keeping
				// extracted objects, sweep, end of frame, dispose.
				Caching.MarkAsUsed (CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], manifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
				CBundleDataMgr.GetInst ().bundle [BundleCount].Unload (false);

				Resources.UnloadUnusedAssets ();
				yield return new WaitForEndOfFrame ();
				www.Dispose ();
				
				BundleCount++;
			}
		}
	}

	/// <summary>
	/// Reads the stage from the answer that matches mEventType and reduces it to monNum.
	/// </summary>
	void SetMonsterNumber() {
		int tStage = 1;
		// Event types other than 0 to 4 keep stage 1, which gives monNum 1.
		if (CGamePlayerMgr.GetInst ().mEventType == 0) {
			tStage = CGamePlayerMgr.GetInst ().mLoginAns.result.info.currentLevel;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 1) {
			tStage = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 2) {
			tStage = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 3) {
			tStage = CGamePlayerMgr.GetInst().mEventGetStageNetworkAns.result.eventStage.stage;
		} else if (CGamePlayerMgr.GetInst ().mEventType == 4) {
			// Mega events use the first area's stage, so areaList must not be empty.
			tStage = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].stage;
		}
		// Integer division drops the last digit, so this yields the last digit: stage 37 gives 37
		// - 30 = 7.
		monNum = (tStage - ((tStage/10) * 10));
		// A non-zero last digit keeps that value; a stage ending in 0 becomes a tier instead: 120
		// gives 10, 300 gives 11, and 400 or more gives 12.
		if (tStage % 10 > 0) {
		} else if (tStage < 250) {
			monNum = 10;
		} else if (tStage >= 250 && tStage < 400) {
			monNum = 11;
		} else if (tStage >= 400) {
			monNum = 12;
		}
	}
}
