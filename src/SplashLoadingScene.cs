/*
 * Boots the game in stages: an API URL, then the asset bundle URL, then every asset bundle, the
 * map text assets, and finally the Login scene. Start sends the URL info request and polls until
 * the UrlInfoAns callback fills mUrl. OnGetUrlAssetAns then derives the platform bundle paths and
 * starts LoadBundle. Uncached bundles go through DownAssetBundle, which waits on mIsDownOk and
 * watches progress with CheckTimeOut, while the error panel and the public mIsReStart flag drive
 * retries. Update activates Login once StartLoad has set mIsStart and 3 seconds have passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashLoadingScene : MonoBehaviour {
	bool isTestServer;
    public GameObject repoter;
    AsyncOperation async;
	public Slider slider;
	public CAssetBundlePanel		mpAssetBundlePanel;
	public CAssetBundleServerError	mpAssetBundleServerError;

	bool IsLoadGame;
	public float fTime;
	bool mIsStart;
	/// <summary>
	/// LoadBundle waits for this after a manifest failure and then clears it; CheckTimeOut leaves
	/// its stall loop when it is set.
	/// </summary>
	public bool mIsReStart;

	/// <summary>
	/// Platform folder URL ending in a slash, used as the prefix for every bundle name; BundleURL2
	/// is that folder plus the platform name, the manifest bundle's URL.
	/// </summary>
	string BundleURL;
	string BundleURL2;
	string mUrl;
	
	/// <summary>
	/// Gate that chkDown polls every half second before each uncached bundle is watched.
	/// </summary>
	public bool mIsDownOk;
	public Text mpDownPer;
	
	Coroutine coDownAssetBundle;
	WWW wwwManifest;

	public AudioClip lodingSound;

	/// <summary>
	/// Count of text assets read from assetbundle_0, named "1" through "504".
	/// </summary>
	readonly int mMapCount = 504;
	
	IEnumerator Start() {
		string isLive = string.Empty;
		mpAssetBundlePanel.SetSplashLoadingScene (this);
		mpAssetBundleServerError.SetSplashLoadingScene (this);

		fTime = 0f;
		
		CGamePFDataMgr.GetInst ().Create ();


		yield return new WaitForSeconds (0.2f);

		// The sound plays unless the MUSIC preference is exactly 1; an unset key reads as 0.
		if (PlayerPrefs.GetInt ("MUSIC") != 1) {
			this.gameObject.GetComponent<AudioSource> ().PlayOneShot (lodingSound);
		}

		isTestServer = false;
		CGameClient.GetInst ().isTestServer = isTestServer;
		if (isTestServer) {
			isLive = "0";
			repoter.SetActive (true);
		} else {
			isLive = "1";
			repoter.SetActive (false);
		}
		// The version check below runs after this request and after CGameClient received the flag,
		// so it changes only the local isTestServer used at the next branch.
		UrlInfoReq (isLive);

		if (Application.version == "9.02") {
			isTestServer = true;
			repoter.SetActive (true);
		}

		// An empty response keeps this loop waiting.
		while (string.IsNullOrEmpty (mUrl)) {
			yield return null;
		}

		if (isTestServer) {
			OnGetUrlAssetReq ();
		} else {
			// Outside test mode, a processor type containing "VMH" gets an exit message instead of
			// the asset URL request, so loading stops there.
			if (SystemInfo.processorType.Contains ("VMH")) {
				CErrorMsgMold tErrMsg = Instantiate (CGamePFDataMgr.GetInst ().PFErrorMsgMold);
				tErrMsg.SetErrorExitMsg ("휴대기기에서 이용 바랍니다.");
			} else {
				OnGetUrlAssetReq ();
			}
		}

	}

	void UrlInfoReq(string islive){
		string url = "https://config.example/urlinfo.php";
		Dictionary<string, string> headers = null;
		headers = new Dictionary<string, string> ();
		headers.Add ("isLive", islive);
		CGameClient.GetInst ().post_legacy (url, headers, this, this.UrlInfoAns);
	}
	public void UrlInfoAns(string tResponse){
		CGameClient.GetInst ().mApiUrl = tResponse;
		mUrl = tResponse;
	}
	void Update() {
		fTime += Time.deltaTime;

		// mIsStart is set only after the Login load reaches its hold point, so the 3-second mark
		// alone activates nothing while async is still null.
		if (fTime >= 3f && mIsStart) {
			async.allowSceneActivation = true;
		}
	}
	
	public IEnumerator StartLoad()
	{
		async = SceneManager.LoadSceneAsync("Login");
		async.allowSceneActivation = false;
		if (!IsLoadGame)
		{
			IsLoadGame = true;
			
			while (async.progress < 0.9f)
			{
				yield return true;
			}
			
			// Reached only after progress is at least 0.9, so this marks Login ready for Update.
			if (async.progress >= 0.8f) {
				mIsStart = true;
			}
		}
	}

	IEnumerator LoadBundle() {
		CBundleDataMgr.GetInst().Create ();

		wwwManifest = new WWW (BundleURL2);
		yield return wwwManifest;

		if (wwwManifest.error == null) {
			// An existing manifest bundle is kept; the new one is stored only when none is loaded.
			if (CBundleDataMgr.GetInst().bundleManifest == null) {
				CBundleDataMgr.GetInst ().bundleManifest = wwwManifest.assetBundle;
			}

			// The cache checks and cached loads below need the cache system ready.
			while (!Caching.ready)
				yield return null;
			
			wwwManifest.Dispose ();
			AssetBundleManifest manifest = CBundleDataMgr.GetInst().bundleManifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
			string[] assetBundleNames = manifest.GetAllAssetBundles();
			CBundleDataMgr.GetInst().bundle = new AssetBundle[assetBundleNames.Length];
			
			bool tChkCaching = true;
			// The scan stops at the first bundle whose hash is not cached. Only then are the
			// download panel and percent text shown, so a fully cached start shows neither.
			for(int i = 0; i < assetBundleNames.Length; i++) {
				tChkCaching = Caching.IsVersionCached(BundleURL + assetBundleNames[i], manifest.GetAssetBundleHash(assetBundleNames[i]));
				if(!tChkCaching) {
					break;
				}
			}
			if (!tChkCaching) {
				mpAssetBundlePanel.Open();
				mpDownPer.gameObject.SetActive(true);
			}

            {
                int BundleCount = 0;
                
                while (BundleCount < assetBundleNames.Length) {
                    bool isCaching = Caching.IsVersionCached(BundleURL + assetBundleNames [BundleCount], manifest.GetAssetBundleHash(assetBundleNames [BundleCount]));
                    if (!isCaching) {
                        // Uncached bundles are downloaded with gating and stall checks; cached
                        // ones are loaded directly.
                        yield return StartCoroutine (DownAssetBundle (BundleURL + assetBundleNames [BundleCount], manifest.GetAssetBundleHash (assetBundleNames [BundleCount]), BundleCount, assetBundleNames [BundleCount], assetBundleNames.Length));
                    } else {
                        WWW www = WWW.LoadFromCacheOrDownload (BundleURL + assetBundleNames [BundleCount], manifest.GetAssetBundleHash (assetBundleNames [BundleCount]));
                        yield return www;
                        CBundleDataMgr.GetInst ().bundle [BundleCount] = www.assetBundle;
                        
                        if (assetBundleNames [BundleCount] == "assetbundle_0") {
                            for (int i = 0; i < mMapCount; i++) {
                                // Names "1" to "504" are requested in order, so list index i holds
                                // the asset named i+1.
                                AssetBundleRequest request = CBundleDataMgr.GetInst ().bundle [BundleCount].LoadAssetAsync ((i + 1).ToString (), typeof(TextAsset));
                                yield return request;
                                CBundleDataMgr.GetInst ().mMapTextList.Add (request.asset as TextAsset);
                            }
                        }
                        
                        CBundleDataMgr.GetInst ().bundle [BundleCount].Unload (false);
                        www.Dispose ();
                    }
                    BundleCount++;
                }
            }
			// The Login load starts only after every bundle has been handled.
			StartCoroutine(StartLoad());
		} else {
			// A failed manifest download shows the server error panel; its retry loads again.
			mpAssetBundleServerError.Open();
			while (!mIsReStart)
				yield return null;
			// Cleared before the fresh LoadBundle, so a later failure waits for a new retry.
			mIsReStart = false;
			StartCoroutine (LoadBundle ());
		}
    }
	
	public void StartDownAssetBundle(string tBundleURL, Hash128 tHash, int tBundleIndex, string tBundleName, int tTotal) {
		coDownAssetBundle = StartCoroutine(DownAssetBundle(tBundleURL, tHash, tBundleIndex, tBundleName, tTotal));
	}

	IEnumerator DownAssetBundle(string tBundleURL, Hash128 tHash, int tBundleIndex, string tBundleName, int tTotal) {
		// The WWW is created before chkDown, so the transfer starts at once; the gate delays only
		// the progress watch and the use of the bundle.
		WWW www = WWW.LoadFromCacheOrDownload (tBundleURL, tHash);
		yield return StartCoroutine(chkDown());

		// Ten seconds without a change in progress count as a stall.
		yield return StartCoroutine(CheckTimeOut (www, 10f, tBundleIndex, tTotal));
		if (www.error == null && www.isDone) {
			CBundleDataMgr.GetInst().bundle[tBundleIndex] = www.assetBundle;
			// Same extraction as the cached path, with the text and slider showing i of mMapCount
			// and the bundle's 1-based position out of tTotal.
			if(tBundleName == "assetbundle_0") {
				for(int i = 0; i < mMapCount; i++) {
					AssetBundleRequest request = CBundleDataMgr.GetInst().bundle[tBundleIndex].LoadAssetAsync((i+1).ToString(), typeof(TextAsset));
					yield return request;
					mpDownPer.text = string.Format("압축해제 중입니다... {0} / {1} [{2}/{3}]", i, mMapCount, tBundleIndex+1, tTotal);
					slider.maxValue = mMapCount;
					slider.value = i;
					CBundleDataMgr.GetInst().mMapTextList.Add(request.asset as TextAsset);
				}
			}
			CBundleDataMgr.GetInst().bundle[tBundleIndex].Unload(false);
			www.Dispose();
		} else {
			// On error both flags are cleared and a fresh DownAssetBundle runs for the same bundle
			// and slot. This call waits on it, so retries chain until one succeeds.
			mIsStart = false;
			mIsReStart = false;
			StopCoroutine(DownAssetBundle(tBundleURL, tHash, tBundleIndex, tBundleName, tTotal));
			yield return null;
			StartDownAssetBundle(tBundleURL, tHash, tBundleIndex, tBundleName, tTotal);
			yield return coDownAssetBundle;
		}  
	}

	public IEnumerator CheckTimeOut(WWW twww, float tTimeout, int tIndex, int tTotal) {
		float requestTime = Time.time;
		float tprogress = twww.progress;
		// The loop also continues while the request carries an error, so a failed transfer ends
		// only through a restart.
		while(!twww.isDone || twww.error != null) {
			mpDownPer.text = string.Format("다운로드 중입니다... {0} % [{1}/{2}]", (int)(twww.progress * 100), tIndex+1, tTotal);
			slider.maxValue = 100;
			slider.value = (int)(twww.progress * 100);

			// Any change in progress resets the stall timer: a download stuck at 42 % from 5 s
			// reaches the 10 s limit at 15 s.
			if (tprogress != twww.progress) {
				tprogress = twww.progress;
				requestTime = Time.time;
			}

			if (Time.time - requestTime < tTimeout) {
				yield return null;
			} else {
				// Past the limit, a set mIsReStart ends the wait; otherwise the error panel opens
				// if hidden and the check repeats every half second.
				if(mIsReStart) {
					requestTime = Time.time;
					Debug.Log("응답없음 재시작");
					break;
				}
				
				if(!mpAssetBundleServerError.gameObject.activeInHierarchy) {
					mpAssetBundleServerError.Open();
				}
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	IEnumerator chkDown() {
		while(!mIsDownOk) {
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void OnGetUrlAssetReq()
	{
		Dictionary<string, string> headers = null;
		headers = new Dictionary<string, string> ();
		GetUrlAssetReq data = new GetUrlAssetReq ();
		data.method = "get.url.asset";
		data.version = Application.version;

		string json = string.Empty;
		json = JsonUtility.ToJson (data);
		headers.Add ("data", json);

		CGameClient.GetInst().post(mUrl, headers, this, OnGetUrlAssetAns);
	}
	
	public void OnGetUrlAssetAns(string tJsonString)
	{
		GetUrlAssetAns ans = JsonUtility.FromJson<GetUrlAssetAns> (tJsonString);
		if (ans.status == "ok") {
			BundleURL = ans.result.urlAssetBundle;
			CGameClient.GetInst ().mUrlTerms = ans.result.urlTerms;
			CGameClient.GetInst ().mUrlTermsPersonal = ans.result.urlTermsPersonal;
			//플랫폼에 따라 에셋번들이 분리되기 때문에..
			if (Application.platform == RuntimePlatform.Android) {
				// For example, urlAssetBundle "base/" on Android gives the folder "base/Android/"
				// and the manifest URL "base/Android/Android".
				BundleURL += "Android/";
				BundleURL2 = BundleURL + "Android";
			} else if(Application.platform == RuntimePlatform.IPhonePlayer){
				BundleURL += "IOS/";
				BundleURL2 = BundleURL + "IOS";
			} else {
				BundleURL += "Stand/";
				BundleURL2 = BundleURL + "Stand";
			}
			
			// Stored so the battle loaders build the same bundle URLs.
			CBundleDataMgr.GetInst ().mBundleUrl = BundleURL;
			
			//에셋번들 받아오는애
			StartCoroutine (LoadBundle ());
		} else {
			// A status other than "ok" shows an error with the reason and result, and no bundles
			// are loaded.
			CErrorMsgMold tErrMsg = Instantiate (CGamePFDataMgr.GetInst ().PFErrorMsgMold);
			tErrMsg.SetGetUrlAssetErrorMsg (ans.reason, ans.result);
		}
	}
}
