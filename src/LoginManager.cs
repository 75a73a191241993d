/*
 * Drives the login scene: it restores music and sound settings, picks either a stored
 * Facebook-linked uuid or the device udid, asks the server for a zone, then logs in at the zone's
 * API address and keeps both answers in CGamePlayerMgr. Server calls are chained through callbacks
 * given to CGameClient.post, so each answer handler starts the next request: get.zone leads to
 * user.login, and a good login may first resend a game save, skill save or store bill left in
 * PlayerPrefs by an earlier session. After login a start button appears, and touching it either
 * opens the login mold on a first start or runs GoLogin, which queues event popups from the notice
 * list or loads the Main scene. The panel methods slide UI panels with iTween, and the Firebase
 * token handler stores the push id that the login request sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.UI;
using System.IO;
using System.Text;
using UnityEngine.SceneManagement;
using System;
using SA.Analytics.Google;
using SA;
using Firebase.Messaging;

public class LoginManager : MonoBehaviour
{
    public Text mpText;
    public GameObject loginPanel;
    public GameObject signinPanel;
    public GameObject infoPanel;
    public CStartButton startbutton;
    public GameObject setBack;
    public GameObject fadeout;

	/// <summary>
	/// Dialog molds that are handed this manager in Start so they can call back into it; the
	/// first-confirm mold is opened whenever no identity is known or the server answers no_member.
	/// </summary>
	public CFirstConfirmMold mpFirstConfirmMold;
	public CLoginMold mpLoginMold;
	public CDataLostConfirmMold mpDataLostConfirmMold;
	public CNameCreateMold mpNameCreateMold;

	/// <summary>
	/// Parent panel for the LoginChar object that MainStart instantiates from the loginchar asset
	/// bundle.
	/// </summary>
	public GameObject mpLoginCharPanel;
	public GameObject mpLoginTextPanel;
	public Text mpLoginText;
	/// <summary>
	/// True when there is no stored identity or the server reported no_member; TouchToStart then
	/// opens the login mold instead of going straight to GoLogin, and a successful login or game
	/// save resets it to false.
	/// </summary>
	bool mIsFirstStart = false;

	ZoneReq mZoneReq;

	public GameObject backgroundAni;

    /// <summary>
    /// API address copied from CGameClient in Start; the get.zone request goes here, while
    /// user.login and all later calls use the apiUrl returned in the zone answer.
    /// </summary>
    string mUrl;
    /// <summary>
    /// Facebook-linked account id read from the "uuid" preference; when it is not empty it takes
    /// priority over the device id in the zone and login requests.
    /// </summary>
    string uuid = string.Empty;
    string udid = string.Empty;
    /// <summary>
    /// Number of notices flagged isEventPopup, recounted by GoLogin and also used there to build
    /// the "EventPopUp_" preference key and cached image name of the last saved popup.
    /// </summary>
    public int mEventPopUpCount = 0;
    void Awake()
    {
        // Registers this instance as the client's login manager before any Start runs, so code
        // reaching it through CGameClient finds it; GoLogin registers it again.
        CGameClient.GetInst().mpLoginManager = this;
    }
    void Start()
    {
		// A stored value of 1 means off; any other value, including the 0 returned when the key
		// has never been set, turns music on, and the same rule applies to the sound flag below.
		if (PlayerPrefs.GetInt( "MUSIC" ) != 1) {					 // 전체음악을 on한다
			MusicController.Music.MusicON();}
		else{
			MusicController.Music.MusicOFF();}
		if (PlayerPrefs.GetInt( "SOUND" ) != 1) 
		{
			SoundController.Sound.SoundON();}
		else{
			SoundController.Sound.SoundOFF();}

        MusicController.Music.BG_menu ();
        mUrl = CGameClient.GetInst().mApiUrl;
		// The token handler stores the push id that OnLoginReq later sends; if the token arrives
		// after the login request, that request carries whatever push id was already in
		// CGamePlayerMgr.
		FirebaseMessaging.TokenReceived += OnTokenReceived;
		FirebaseMessaging.MessageReceived += OnMessageReceived;
        Manager.Client.SendScreenHit ( "Login Screen" );
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.SetResolution(720, 1280, false);
        
        mpFirstConfirmMold.SetLoginManager( this );
        mpLoginMold.SetLoginManager( this );
        mpDataLostConfirmMold.SetLoginManager( this );
        mpNameCreateMold.SetLoginManager( this );
        // Player data is reset and the market set to the platform name before any request is
        // built, because both zone and login requests read mMarket.
        CGamePlayerMgr.GetInst().Init();
		CGamePlayerMgr.GetInst().mMarket = Application.platform.ToString();

		// When mIsIDchange is false the identity check runs inside the FB.Init callback; otherwise
		// the same check runs at once. In both, a session not logged in to Facebook clears the
		// stored uuid, a remaining uuid goes through the Facebook friend check, a missing udid
		// marks a first start and opens the first-confirm mold, and otherwise the device id is
		// stored as udid and the zone is requested.
		if (CGamePlayerMgr.GetInst().mIsIDchange == false) {
			FB.Init (delegate() {
                    if (FB.IsLoggedIn) {

                    } else {
                        PlayerPrefs.SetString("uuid",string.Empty);
                    }
					if (PlayerPrefs.GetString ("uuid") != string.Empty) {
						uuid = PlayerPrefs.GetString ("uuid");
						FBfriendsAns ();
					} else { 
						if (PlayerPrefs.GetString ("udid") == string.Empty) {
							mIsFirstStart = true;
							mpFirstConfirmMold.Open ();
							mpFirstConfirmMold.Create ();
						} else {
							udid = SystemInfo.deviceUniqueIdentifier;
							PlayerPrefs.SetString ("udid", udid);
							OnGetZoneReq ();
						}
					}
				});
			
		} else {
            if (FB.IsLoggedIn) {

            } else {
                PlayerPrefs.SetString("uuid",string.Empty);
            }
			if (PlayerPrefs.GetString ("uuid") != string.Empty) {
				uuid = PlayerPrefs.GetString ("uuid");
				FBfriendsAns ();
			} else {
				if (PlayerPrefs.GetString ("udid") == string.Empty) {
					mIsFirstStart = true;
					mpFirstConfirmMold.Open ();
					mpFirstConfirmMold.Create ();
				} else {
					udid = SystemInfo.deviceUniqueIdentifier;
					PlayerPrefs.SetString ("udid", udid);
					OnGetZoneReq ();
				}
			}
		}
    }
		
    /// <summary>
    /// Downloads every bundle named in the manifest in order, using the cache when the manifest
    /// hash matches, and instantiates LoginChar under the login character panel when it reaches the
    /// loginchar bundle. Each bundle is marked as used in the cache, then unloaded with false so
    /// objects already loaded from it, such as the instantiated character, stay alive, and the WWW
    /// is disposed.
    /// </summary>
    IEnumerator MainStart()
    {     
		var mAssetBundleManifest = CBundleDataMgr.GetInst().bundleManifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
		string[] assetBundleNames = mAssetBundleManifest.GetAllAssetBundles();
		// The bundle array is sized to the manifest, so index BundleCount in this array matches
		// assetBundleNames[BundleCount].
		CBundleDataMgr.GetInst().bundle = new AssetBundle[assetBundleNames.Length];
		for(int BundleCount = 0 ; BundleCount < assetBundleNames.Length ; BundleCount++)
        {
			WWW www = WWW.LoadFromCacheOrDownload(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], mAssetBundleManifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
			yield return www;
			CBundleDataMgr.GetInst().bundle[BundleCount] = www.assetBundle;
			if (assetBundleNames [BundleCount] == "loginchar") {
				AssetBundleRequest request = null;
				request =  CBundleDataMgr.GetInst().bundle[BundleCount].LoadAssetAsync("LoginChar" , typeof(GameObject));
				yield return request;
				backgroundAni = Instantiate (request.asset as GameObject);
				backgroundAni.transform.SetParent (mpLoginCharPanel.transform);
				backgroundAni.transform.localScale = new Vector3 (1f,1f,1f);
			}
			Caching.MarkAsUsed(CBundleDataMgr.GetInst().mBundleUrl + assetBundleNames[BundleCount], mAssetBundleManifest.GetAssetBundleHash(assetBundleNames[BundleCount]));
			CBundleDataMgr.GetInst().bundle[BundleCount].Unload(false);
			www.Dispose ();
		}
    }

	public string GetUrl(){
		return mUrl;
	}

	/// <summary>
	/// Builds the get.zone request: the uuid field is filled when a Facebook-linked uuid is known,
	/// otherwise the device id goes in udid, never both. The JSON is sent as the single "data" form
	/// field to mUrl, and OnZoneAns receives the reply.
	/// </summary>
	public void OnGetZoneReq () {
        Dictionary< string, string > mParam = null;
        mParam = new Dictionary< string, string >();


        ZoneReq tZoneReq = new ZoneReq ();
        if (uuid != string.Empty) {
            tZoneReq.uuid = uuid;
        } else {
			tZoneReq.udid = SystemInfo.deviceUniqueIdentifier;
        }
		tZoneReq.version = Application.version;
        tZoneReq.market = CGamePlayerMgr.GetInst().mMarket;
        tZoneReq.method = "get.zone";
        
        
        string tString = string.Empty;
        tString = JsonUtility.ToJson(tZoneReq);
        
        mParam.Add("data", tString);
        
        CGameClient.GetInst().post(mUrl, mParam, this, OnZoneAns);
        
    }
	
    /// <summary>
    /// Stores the zone answer for later requests. On "ok" it logs in right away; on reason
    /// "no_member" it drops every stored identity and restarts the first-start dialog; any other
    /// reason shows the zone error mold and the flow stops there.
    /// </summary>
    public void OnZoneAns (string tJsonString) {
        
        CGamePlayerMgr.GetInst().mZoneAns = JsonUtility.FromJson<ZoneAns> (tJsonString);
        if(CGamePlayerMgr.GetInst().mZoneAns.status == "ok"){
            OnLoginReq();		
        } else if(CGamePlayerMgr.GetInst ().mZoneAns.reason == "no_member"){
            // Clearing the uuid in the stored answer as well as the field and both preferences
            // means no later request can send the account the server just rejected.
            CGamePlayerMgr.GetInst().mZoneAns.result.info.uuid = null;
            uuid = string.Empty;
            PlayerPrefs.DeleteKey("uuid");
            PlayerPrefs.DeleteKey("udid");

			mIsFirstStart = true;
			mpFirstConfirmMold.Open ();
			mpFirstConfirmMold.Create ();
		}else {
            CErrorMsgMold tMold;
			tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
			tMold.SetErrorMsgZone ( CGamePlayerMgr.GetInst().mZoneAns.reason , CGamePlayerMgr.GetInst ().mZoneAns.result );
		}
        
    }
	/// <summary>
	/// Builds user.login for the zone's API address. The uuid comes first from the zone answer and
	/// otherwise from the uuid field, and whichever is used is saved to preferences; with neither,
	/// the device id is sent as udid. The Facebook friend ids and push id are read from
	/// CGamePlayerMgr, so FBfriendsAns and the token handler must have filled them before this runs
	/// to have them included.
	/// </summary>
	public void OnLoginReq () {
        string t_ApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        
        LoginReq tLoginReq = new LoginReq ();
        if (CGamePlayerMgr.GetInst ().mZoneAns.result.info.uuid != null || uuid  != string.Empty ) {
            if (CGamePlayerMgr.GetInst().mZoneAns.result.info.uuid != null) {
                tLoginReq.uuid = CGamePlayerMgr.GetInst().mZoneAns.result.info.uuid;
                PlayerPrefs.SetString("uuid",tLoginReq.uuid);
            } else {
                tLoginReq.uuid = uuid;
                PlayerPrefs.SetString("uuid",tLoginReq.uuid);
            }
        } else {
			tLoginReq.udid = SystemInfo.deviceUniqueIdentifier;
        }
		tLoginReq.method = "user.login";
		tLoginReq.zone = CGamePlayerMgr.GetInst ().mZoneAns.result.zone;
		tLoginReq.market = CGamePlayerMgr.GetInst ().mMarket;
		tLoginReq.version = Application.version;
		tLoginReq.device = SystemInfo.deviceModel;
		tLoginReq.lang = Application.systemLanguage.ToString ();
		tLoginReq.fids = CGamePlayerMgr.GetInst ().mFBmFriends;
		tLoginReq.pushId = CGamePlayerMgr.GetInst ().mPushID;
        tLoginReq.processorType = SystemInfo.processorType;
        
        Dictionary< string, string > mParam = null;
        mParam = new Dictionary< string, string >();
        
        string tString = string.Empty;
        tString = JsonUtility.ToJson( tLoginReq );
        
        mParam.Add("data", tString);
        
        CGameClient.GetInst().post( t_ApiUrl, mParam, this, OnLoginAns );
        
    }
	
    /// <summary>
    /// On "ok" this logs the daily bonus, shows a welcome message, then settles pending local work
    /// in one of three exclusive ways: a stored game save is resent, else a stored skill save is
    /// resent, else pending store bills are retried and the start step is scheduled. Both save
    /// paths rebuild the player dictionaries first and continue in OnGameSaveAns. A
    /// server_blacklist reason and every other failure reason both open the login error mold.
    /// </summary>
    public void OnLoginAns (string tJsonString) {

        CGamePlayerMgr.GetInst ().mLoginAns = new LoginAns ();
        CGamePlayerMgr.GetInst().mLoginAns = JsonUtility.FromJson<LoginAns> (tJsonString);
        if(CGamePlayerMgr.GetInst().mLoginAns.status == "ok") {
            if (CGamePlayerMgr.GetInst().mLoginAns.result.isDailyBonus == 1) {
                int temp = CGamePlayerMgr.GetInst().mLoginAns.result.day;
                Manager.Client.SendEventHit ( "DailyCheck", "Check", "Day " + temp, 1 );
            }
            if (PlayerPrefs.GetString("uuid") != string.Empty ) {
                if (FB.IsLoggedIn) {
                    // The Facebook profile request is asynchronous, so the welcome text and
                    // analytics user id for a Facebook login appear only when the Graph callback
                    // runs, after the rest of this method has already finished.
                    FB.API ("/me", HttpMethod.GET, delegate (IGraphResult tResult) {
                        CGamePlayerMgr.GetInst().mFBID = tResult.ResultDictionary["id"].ToString();
                        mpLoginText.text = tResult.ResultDictionary["name"].ToString() + " 님 환영합니다. \n 페이스북으로 로그인 됩니다.";
                        mpLoginTextPanel.SetActive(true);
                        Manager.Client.SendEventHit ( "Login", "Call", "FaceBook", 1 );
                        Manager.Client.SetUserId (PlayerPrefs.GetString("uuid"));
                    });
                }
            } else {
                mpLoginText.text = "환영합니다. \n 게스트로 로그인 됩니다.";
                mpLoginTextPanel.SetActive(true);
                Manager.Client.SetUserId (PlayerPrefs.GetString("udid"));
                Manager.Client.SendEventHit ( "Login", "Call", "Guest", 1 );
            }

			
            
            // A non-empty "SaveData" preference is a game result not yet accepted by the server;
            // SaveData resends it and the skill value together.
            if (PlayerPrefs.GetString ("SaveData") != string.Empty) {
                Debug.Log(PlayerPrefs.GetString("SaveData"));
                Debug.Log("데이터 있음");        
                
                CGamePlayerMgr.GetInst ().CreateCharDIC(); //캐릭터
                CGamePlayerMgr.GetInst().CreateRobotDIC(); //로봇
                CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();
                CGamePlayerMgr.GetInst().CreateCollectDIC(); //컬렉션 정보
                CGamePlayerMgr.GetInst().CreatePlayerCollectDIC(); //컬렉션 정보
                CGamePlayerMgr.GetInst().CreateCollect_charDIC();
                CGamePlayerMgr.GetInst().CreateSkillInfoDIC();
                CGamePlayerMgr.GetInst().CreateSkillDIC();
                SaveData();
            } else if(PlayerPrefs.GetString("skill") != string.Empty){
                Debug.Log("스킬 사용후 강제종료 했을시 처리");        
                CGamePlayerMgr.GetInst ().CreateCharDIC(); //캐릭터
                CGamePlayerMgr.GetInst().CreateRobotDIC(); //로봇
                CGamePlayerMgr.GetInst().CreatePlayerCharsDIC();
                CGamePlayerMgr.GetInst().CreateCollectDIC(); //컬렉션 정보
                CGamePlayerMgr.GetInst().CreatePlayerCollectDIC(); //컬렉션 정보
                CGamePlayerMgr.GetInst().CreateCollect_charDIC();
                CGamePlayerMgr.GetInst().CreateSkillInfoDIC();
                CGamePlayerMgr.GetInst().CreateSkillDIC();
                skillSave();
            }
            else {
                // Only one pending bill is retried per pass: an Android bill is tried before a
                // "oneBill" bill, and the other stays stored until a later login.
                if (PlayerPrefs.GetString("andBill") != string.Empty) {
                    ReTryAndBill();
                } else if (PlayerPrefs.GetString("oneBill") != string.Empty) {
                    ReTryOneBill();
                }

                    // The identity is saved again with the same priority as OnLoginReq,
                    // zone-answer uuid first, then the uuid field, else the device id as udid, so
                    // the next Start takes the same path.
                    mIsFirstStart = false;
                    if (CGamePlayerMgr.GetInst ().mZoneAns.result.info.uuid != null || uuid  != string.Empty ) {
                        if (CGamePlayerMgr.GetInst().mZoneAns.result.info.uuid != null) {
                            PlayerPrefs.SetString ("uuid",CGamePlayerMgr.GetInst().mZoneAns.result.info.uuid);
                        }
                        else {
                            PlayerPrefs.SetString ("uuid", uuid);

                        }
                    } else {
						PlayerPrefs.SetString ("udid", SystemInfo.deviceUniqueIdentifier);
                    }
                
                // Invoke calls these methods by name after one second, so renaming GoLogin or
                // startbuttonActive breaks the call without a compile error. With an ID change and
                // a stored uuid, the start button is skipped and GoLogin runs directly.
                if (CGamePlayerMgr.GetInst().mIsIDchange == true && PlayerPrefs.GetString ("uuid") != string.Empty) {
                    Invoke("GoLogin",1f);
                } else {
                    Invoke("startbuttonActive",1f);
                }
            } 
        }else if(CGamePlayerMgr.GetInst().mLoginAns.reason.Equals("server_blacklist")){
            CErrorMsgMold tMold;
			tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
			tMold.SetErrorMsgLogin ( CGamePlayerMgr.GetInst().mLoginAns.reason , CGamePlayerMgr.GetInst ().mLoginAns.result );
        }else {
            Debug.Log ( "//로그인시 오류" );
            CErrorMsgMold tMold;
			tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
			tMold.SetErrorMsgLogin ( CGamePlayerMgr.GetInst().mLoginAns.reason , CGamePlayerMgr.GetInst ().mLoginAns.result );
		}
    }

    /// <summary>
    /// Resends a stored Android purchase: auth, zone and player id come from the current answers,
    /// while id, token and signature come from the JSON kept in "andBill". That preference is
    /// deleted only when the server answers "ok", so a failed retry is attempted again on a later
    /// login.
    /// </summary>
    private void ReTryAndBill() {
        string t_ApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary< string, string > mParam = null;
        mParam = new Dictionary< string, string >();
        StoreBillAndroidReq tStoreBillAndroidReq = new StoreBillAndroidReq ();
        tStoreBillAndroidReq.method = "store.bill.android";
        tStoreBillAndroidReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tStoreBillAndroidReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tStoreBillAndroidReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        StoreBillAndroidReq temp = JsonUtility.FromJson<StoreBillAndroidReq>(PlayerPrefs.GetString("andBill"));   
        tStoreBillAndroidReq.id = temp.id;
        tStoreBillAndroidReq.token = temp.token;
        tStoreBillAndroidReq.signature = temp.signature;
        string tString = string.Empty;
        tString = JsonUtility.ToJson( tStoreBillAndroidReq );
        mParam.Add("data", tString);
        // The extra "version" form field is added only when the application version string equals
        // this exact value; the same check appears in every other request that posts a "data"
        // payload to the API address.
        if (Application.version == "9.02") {
            mParam.Add("version", Application.version);
        }
        CGameClient.GetInst().post( t_ApiUrl, mParam, this, OnStoreBillAndroidAns );
    }

    /// <summary>
    /// On success it takes the new auth and cash point value from the reply into the login answer
    /// and clears the pending bill; on failure the error mold is shown and "andBill" is kept.
    /// </summary>
    public void OnStoreBillAndroidAns (string tJsonString) {
        StoreBillAndroidAns mStoreBillAndroidAns = new StoreBillAndroidAns ();
        mStoreBillAndroidAns = JsonUtility.FromJson<StoreBillAndroidAns> (tJsonString);
        if (mStoreBillAndroidAns.status == "ok") {
            CGamePlayerMgr.GetInst().mLoginAns.auth = mStoreBillAndroidAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = mStoreBillAndroidAns.result.info.cashPoint;
            PlayerPrefs.DeleteKey("andBill");
        } else {
            CErrorMsgMold tMold;
            tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
            tMold.SetErrorMsgGoogleStore ( mStoreBillAndroidAns.reason , mStoreBillAndroidAns.result );
        }
    }

    /// <summary>
    /// Same resend as ReTryAndBill for the "oneBill" purchase, with isDebugMode fixed at 0 and no
    /// signature. The full request, including the current auth, is written back to "oneBill" before
    /// posting, so a failed attempt leaves the newest form for the next retry.
    /// </summary>
    public void ReTryOneBill() {
        string t_ApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary< string, string > mParam = null;
        mParam = new Dictionary< string, string >();
        StoreBillOnestoreReq tStoreBillOnestoreReq = new StoreBillOnestoreReq ();
        tStoreBillOnestoreReq.method = "store.bill.onestore";
        tStoreBillOnestoreReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tStoreBillOnestoreReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tStoreBillOnestoreReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        StoreBillOnestoreReq temp = JsonUtility.FromJson<StoreBillOnestoreReq>(PlayerPrefs.GetString("oneBill"));
        tStoreBillOnestoreReq.id = temp.id;
        tStoreBillOnestoreReq.token = temp.token;
        tStoreBillOnestoreReq.isDebugMode = 0;
        string tString = string.Empty;
        tString = JsonUtility.ToJson( tStoreBillOnestoreReq );
        PlayerPrefs.SetString("oneBill",tString);
        mParam.Add("data", tString);
        if (Application.version == "9.02") {
            mParam.Add("version", Application.version);
        }
        CGameClient.GetInst().post( t_ApiUrl, mParam, this, OnStoreBillOnestoreAns );
    }

    /// <summary>
    /// On success it takes the new auth and cash point value into the login answer and deletes
    /// "oneBill"; on failure only the error mold appears and the stored bill remains.
    /// </summary>
    public void OnStoreBillOnestoreAns (string tJsonString) {
        StoreBillOnestoreAns mStoreBillOnestoreAns = new StoreBillOnestoreAns ();
        mStoreBillOnestoreAns = JsonUtility.FromJson<StoreBillOnestoreAns> (tJsonString);
        if (mStoreBillOnestoreAns.status == "ok") {
            CGamePlayerMgr.GetInst().mLoginAns.auth = mStoreBillOnestoreAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = mStoreBillOnestoreAns.result.info.cashPoint;
            PlayerPrefs.DeleteKey("oneBill");
        } else {
            CErrorMsgMold tMold;
            tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
            tMold.SetErrorMsgOneStore ( mStoreBillOnestoreAns.reason , mStoreBillOnestoreAns.result );
        }
    }

    /// <summary>
    /// Rebuilds the stored game result with the current auth, zone and player id, taking stage,
    /// isClear, coupon and score from the "SaveData" JSON and the skill value from its own
    /// preference. The plain JSON is written back to "SaveData" before encryption, so an unanswered
    /// post leaves a resend-ready copy, and only the AES-256 ciphertext made with
    /// CGamePlayerMgr.mPass is posted.
    /// </summary>
    private void SaveData() {
        string t_ApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
		Debug.Log ( t_ApiUrl );
        Dictionary< string, string > mParam = null;
        mParam = new Dictionary< string, string >();
        
        GameSaveReq GameSaveReq = new GameSaveReq ();
        GameSaveReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        GameSaveReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        GameSaveReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        GameSaveReq temp = JsonUtility.FromJson<GameSaveReq>(PlayerPrefs.GetString("SaveData"));   
        GameSaveReq.stage = temp.stage;
        GameSaveReq.isClear = temp.isClear;
        GameSaveReq.coupon = temp.coupon;
        GameSaveReq.score = temp.score;
        GameSaveReq.skill = PlayerPrefs.GetString("skill");
        string tString = string.Empty;
        tString = JsonUtility.ToJson( GameSaveReq );

        AES tAES = new AES ();
        PlayerPrefs.SetString("SaveData",tString);

        tString = tAES.AESEncrypt256 (tString, CGamePlayerMgr.GetInst().mPass);

        mParam.Add("data", tString);
        if (Application.version == "9.02") {
            mParam.Add("version", Application.version);
        }
        CGameClient.GetInst().post( t_ApiUrl, mParam, this, OnGameSaveAns );
        
    }

    /// <summary>
    /// Handles replies to both SaveData and skillSave. On "ok" it stores the new auth before any
    /// bill retry, so that retry sends the fresh value, clears both pending preferences, rebuilds
    /// the skill dictionary and copies any returned map data into the login answer; it then shows
    /// the start button after one second. On failure the save error mold is shown and both
    /// preferences stay for the next login.
    /// </summary>
    public void OnGameSaveAns (string tJsonString) {
        
		GameSaveAns tGameSave = new GameSaveAns ();
        tGameSave = JsonUtility.FromJson<GameSaveAns> (tJsonString);
		if (tGameSave.status == "ok") {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tGameSave.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = tGameSave.result.info.skill;
            PlayerPrefs.DeleteKey("SaveData");
            PlayerPrefs.DeleteKey("skill");
            CGamePlayerMgr.GetInst().CreateSkillDIC();
            if (PlayerPrefs.GetString("andBill") != string.Empty) {
                ReTryAndBill();
            } else if (PlayerPrefs.GetString("oneBill") != string.Empty) {
                ReTryOneBill();
            }

            if (tGameSave.result.isScore == 1) {
                // Server levels are 1-based while mapDataList is 0-based; for example a reply with
                // level 3 updates mapDataList[2].
                int level = tGameSave.result.mapData.level-1;
                int score = tGameSave.result.mapData.score;
                int isLock = tGameSave.result.mapData.isLock;
                int star = tGameSave.result.mapData.star;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].score = score;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].isLock = isLock;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].star = star;
            }
            // When the next stage opens, the reply's challengeLevel and the next map entry are
            // copied too, using the same level minus one index.
            if (tGameSave.result.isNextStageOpen == 1) {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel = tGameSave.result.info.challengeLevel;
                int level = tGameSave.result.mapDataNext.level - 1;
                int score = tGameSave.result.mapDataNext.score;
                int isLock = tGameSave.result.mapDataNext.isLock;
                int star = tGameSave.result.mapDataNext.star;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].score = score;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].isLock = isLock;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[level].star = star;
            }

            mIsFirstStart = false;
			Invoke("startbuttonActive", 1f);
		} else {
            Debug.Log((tGameSave.reason));
            CErrorMsgMold tMold;
			tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
			tMold.SetErrorMsgSave ( tGameSave.reason , tGameSave.result );
		}
    }

	/// <summary>
	/// Named target of the delayed Invoke calls; it only opens the start button.
	/// </summary>
	void startbuttonActive () {
		startbutton.Open ();
	}

    /// <summary>
    /// Sends a pending skill change on its own inside a save request with fixed values: stage 1,
    /// isClear 0, coupon 0 and score 0. The skill preference is written back before the AES
    /// encryption, and the reply goes to OnGameSaveAns like a full save.
    /// </summary>
    private void skillSave() {
        string t_ApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
		Dictionary< string, string > mParam = null;
        mParam = new Dictionary< string, string >();

        GameSaveReq GameSaveReq = new GameSaveReq ();
        GameSaveReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        GameSaveReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        GameSaveReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        GameSaveReq.stage = 1;
        GameSaveReq.isClear = 0;
        GameSaveReq.skill = PlayerPrefs.GetString("skill");
        GameSaveReq.coupon = 0;
        GameSaveReq.score = 0;
        string tString = string.Empty;
        tString = JsonUtility.ToJson( GameSaveReq );
        AES tAES = new AES ();
        PlayerPrefs.SetString("skill",GameSaveReq.skill);
        tString = tAES.AESEncrypt256 (tString, CGamePlayerMgr.GetInst().mPass);
        mParam.Add("data", tString);
        if (Application.version == "9.02") {
            mParam.Add("version", Application.version);
        }
        CGameClient.GetInst().post( t_ApiUrl, mParam, this, OnGameSaveAns );
    }
	    
	/// <summary>
	/// Closes the start button, then either opens the login mold for a first-start player or
	/// continues straight to GoLogin.
	/// </summary>
	public void TouchToStart() {

		startbutton.Close ();
		if (mIsFirstStart) {
			mpLoginMold.Open ();	
		} else {
            GoLogin();
        }
    }

	/// <summary>
	/// Scans the notice list from the login answer: it counts notices flagged as event popups,
	/// remembers the index of the last one, and takes the stage and period of the last notice with
	/// a stage above 0. For example notices [popup, stage 5, popup] give a count of 2, a last popup
	/// index of 2 and a stage of 5. With no popups the Main scene loads at once; otherwise the
	/// saved popup keyed by the count is compared with the last popup notice.
	/// </summary>
	public void GoLogin() {
        int eventPopUpNum = 0;
        int snsEventStage = 0;
        string snsEventPeriod = string.Empty;
        mEventPopUpCount = 0;
        CGameClient.GetInst().mpLoginManager = this;
        // The client's popup queue is created before the scan so the rebuild loops below have a
        // fresh queue to save entries into.
        CGameClient.GetInst().CreateEventPopupQueue();
        for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.noticeList.Length; i++) {
            if (CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].isEventPopup == 1) {
                eventPopUpNum = i;
                mEventPopUpCount++;
            }
            if (CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].stage > 0) {
                snsEventStage = CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].stage;
                snsEventPeriod = CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].period;
            }
        }
        CGamePlayerMgr.GetInst().mEventPopUpCount = mEventPopUpCount;
        CGamePlayerMgr.GetInst().mSnsEventStage = snsEventStage;
        CGamePlayerMgr.GetInst().mSnsEventPeriod = snsEventPeriod;
        if (mEventPopUpCount == 0) {
            CGameClient.GetInst().mpLoginManager = this;
            StartMainScene();
        } else {
            // When the saved entry exists and its id and regTime both match the last popup notice,
            // and its cached image file is present, the popups are treated as already known and
            // the Main scene loads without showing them. A different id, a different regTime, a
            // missing image or no saved entry all rebuild the queue from the notice list and start
            // the popups.
            if (PlayerPrefs.GetString("EventPopUp_" + mEventPopUpCount) != string.Empty) {
                if (JsonUtility.FromJson<CEventPopupSave>(PlayerPrefs.GetString("EventPopUp_" + mEventPopUpCount)).Id != CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[eventPopUpNum].id) {
                    mEventPopUpCount = 0;
                    // Each rebuild loop recounts the popups and gives them Index values 1, 2, 3
                    // and so on in notice order, so the last one saved carries an Index equal to
                    // the final count used in the next login's key.
                    for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.noticeList.Length; i++) {
                        if (CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].isEventPopup == 1) {
                            eventPopUpNum = i+1;
                            LoginResult.NoticeList tEvent = CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i];
                            CEventPopupSave tDate = new CEventPopupSave();
                            tDate.Index = mEventPopUpCount+1;
                            tDate.Id = tEvent.id;
                            tDate.Day = tEvent.regTime;
                            tDate.url = tEvent.link;
                            tDate.ImgUrl = tEvent.imgUrlEventPopup;
                            tDate.regTime = tEvent.regTime;
                            tDate.stage = tEvent.stage;
                            tDate.period = tEvent.period;
                            Debug.Log("Image"+tEvent.imgUrlEventPopup);
                            CGameClient.GetInst().EventPopupSaveData(tDate);
                            mEventPopUpCount ++;
                        }
                    }
                    CGameClient.GetInst().StartEventPopup();
                } else if (JsonUtility.FromJson<CEventPopupSave>(PlayerPrefs.GetString("EventPopUp_" + mEventPopUpCount)).regTime != CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[eventPopUpNum].regTime) {
                    mEventPopUpCount = 0;
                    for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.noticeList.Length; i++) {
                        if (CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].isEventPopup == 1) {
                            eventPopUpNum = i+1;
                            LoginResult.NoticeList tEvent = CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i];
                            CEventPopupSave tDate = new CEventPopupSave();
                            tDate.Index = mEventPopUpCount+1;
                            tDate.Id = tEvent.id;
                            tDate.Day = tEvent.regTime;
                            tDate.url = tEvent.link;
                            tDate.ImgUrl = tEvent.imgUrlEventPopup;
                            tDate.regTime = tEvent.regTime;
                            tDate.stage = tEvent.stage;
                            tDate.period = tEvent.period;
                            Debug.Log("Image2"+tEvent.imgUrlEventPopup);
                            CGameClient.GetInst().EventPopupSaveData(tDate);
                            mEventPopUpCount ++;
                        }
                    }
                    CGameClient.GetInst().StartEventPopup();
                } else {
                    if (!File.Exists(Application.temporaryCachePath + "/EventPopUp_" + mEventPopUpCount + ".png"))
                    {
                        mEventPopUpCount = 0;
                        for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.noticeList.Length; i++) {
                            if (CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].isEventPopup == 1) {
                                eventPopUpNum = i+1;
                                LoginResult.NoticeList tEvent = CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i];
                                CEventPopupSave tDate = new CEventPopupSave();
                                tDate.Index = mEventPopUpCount+1;
                                tDate.Id = tEvent.id;
                                tDate.Day = tEvent.regTime;
                                tDate.url = tEvent.link;
                                tDate.ImgUrl = tEvent.imgUrlEventPopup;
                                tDate.regTime = tEvent.regTime;
                                tDate.stage = tEvent.stage;
                                tDate.period = tEvent.period;
                                CGameClient.GetInst().EventPopupSaveData(tDate);
                                mEventPopUpCount ++;
                            }
                        }
                        CGameClient.GetInst().StartEventPopup();
                    } else {
                        StartMainScene();
                    }
                }
            } else {
                mEventPopUpCount = 0;
                for (int i = 0; i < CGamePlayerMgr.GetInst().mLoginAns.result.noticeList.Length; i++) {
                    if (CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i].isEventPopup == 1) {
                        eventPopUpNum = i;
                        LoginResult.NoticeList tEvent = CGamePlayerMgr.GetInst().mLoginAns.result.noticeList[i];
                        CEventPopupSave tDate = new CEventPopupSave();
                        tDate.Index = mEventPopUpCount+1;
                        tDate.Id = tEvent.id;
                        tDate.Day = tEvent.regTime;
                        tDate.url = tEvent.link;
                        tDate.ImgUrl = tEvent.imgUrlEventPopup;
                        tDate.regTime = tEvent.regTime;
                        tDate.stage = tEvent.stage;
                        tDate.period = tEvent.period;
                        CGameClient.GetInst().EventPopupSaveData(tDate);
                        mEventPopUpCount ++;
                    }
                }
                    CGameClient.GetInst().StartEventPopup();
            }
		
		}
	}

    /// <summary>
    /// Runs PlayLoginBackgroundAni as a coroutine so the backing panel can show for one short frame
    /// delay before the scene changes.
    /// </summary>
    public void StartMainScene() {
        StartCoroutine(PlayLoginBackgroundAni());
    }

    /// <summary>
    /// Activates setBack, waits 0.1 seconds, then loads the Main scene by name, which replaces this
    /// scene and everything in it.
    /// </summary>
    IEnumerator PlayLoginBackgroundAni()
    {
        setBack.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Slides the login panel to y 11 and brings the sign-in panel in to y 0; the panel methods
    /// below pair these two positions the same way, each with a 0.6 second tween.
    /// </summary>
    public void Sign () {
        iTween.MoveTo( loginPanel, iTween.Hash("y", 11, "time", 0.6f));
        signinPanel.SetActive(true);
        iTween.MoveTo( signinPanel, iTween.Hash("y", 0, "time", 0.6f));
        
    }
	
	/// <summary>
	/// Starts the fade, then runs GoLogin after 0.6 seconds through Invoke, which looks the method
	/// up by name.
	/// </summary>
	public void Login () {
        fadeout.SetActive(true);
        Invoke("GoLogin",0.6f);
    }
    
    public void SignConfirm () {
        iTween.MoveTo( signinPanel, iTween.Hash("y", 11, "time", 0.6f));
        infoPanel.SetActive(true);
        iTween.MoveTo( infoPanel, iTween.Hash("y", 0, "time", 0.6f));
        
    }
    
    public void InfoConfirm () {
        iTween.MoveTo( infoPanel, iTween.Hash("y", 11, "time", 0.6f));
        iTween.MoveTo( loginPanel, iTween.Hash("y", 0, "time", 0.6f));
    }
    
    /// <summary>
    /// Hides the backing object, slides the login panel away and shows the start button object
    /// again.
    /// </summary>
    public void LoginCloe () {
        setBack.SetActive(false);
        iTween.MoveTo( loginPanel, iTween.Hash("y", 11, "time", 0.6f));
        startbutton.gameObject.SetActive(true);
    }
    
    public void SignClose () {
        iTween.MoveTo( signinPanel, iTween.Hash("y", 11, "time", 0.6f));
        iTween.MoveTo( loginPanel, iTween.Hash("y", 0, "time", 0.6f));
    }
    
    public void InfoClose () {
        iTween.MoveTo( infoPanel, iTween.Hash("y", 11, "time", 0.6f));
        iTween.MoveTo( signinPanel, iTween.Hash("y", 0, "time", 0.6f));
    }
	/// <summary>
	/// 페이스북 친구리스트
	/// </summary>
	private void FBfriendsAns() {
       
        // The chain of Graph calls runs in order: the profile, then the picture, then the friend
        // list, and only the last callback requests the zone. A Graph error, a session not logged
        // in, or a stored uuid whose part before the first underscore differs from the Facebook id
        // each show the Facebook error mold and stop the login there.
        if (FB.IsLoggedIn) {
            CGamePlayerMgr.GetInst().mDICFBurl = new Dictionary< string, string >();
            FB.API ("/me", HttpMethod.GET, delegate (IGraphResult tResult) {
                if (tResult.Error != null) {
                    CErrorMsgMold tMold;
                    tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
                    tMold.FBError ();
                } else {
                    CGamePlayerMgr.GetInst().mDICFBurl = new Dictionary< string, string >();
                    string[] tUUID = PlayerPrefs.GetString ("uuid").Split('_');
                    if (tUUID[0] != tResult.ResultDictionary ["id"].ToString ()) {
                        CErrorMsgMold tMold;
                        tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
                        tMold.FBError ();
                    } else {
                        FB.API ("/me/picture?redirect=false", HttpMethod.GET, delegate (IGraphResult tpictureResult) {
                            if (tpictureResult.Error != null) {
                                CErrorMsgMold tMold;
                                tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
                                tMold.FBError ();
                            } else {
                                if (string.IsNullOrEmpty(tpictureResult.Error) && !tpictureResult.Cancelled) {
                                    // With redirect=false the picture call returns JSON data
                                    // instead of the image; a silhouette picture is stored as
                                    // "none" instead of its URL, and the player's own entry is
                                    // copied to mFBmyUrl.
                                    IDictionary data = tpictureResult.ResultDictionary["data"] as IDictionary;
                                    string url = data[ "url" ] as string;
                                    bool IsSilhouette = (bool) data[ "is_silhouette" ];
                                    if (!IsSilhouette) {
                                        CGamePlayerMgr.GetInst().mDICFBurl[tResult.ResultDictionary["id"].ToString()] = url;
                                    } else {
                                        CGamePlayerMgr.GetInst().mDICFBurl[tResult.ResultDictionary["id"].ToString()]  = "none";
                                    }
                                   
                                    CGamePlayerMgr.GetInst().mFBmyUrl = CGamePlayerMgr.GetInst().mDICFBurl[tResult.ResultDictionary["id"].ToString()];
                                }
                                FB.API ("/me/friends?fields=name,id,picture", HttpMethod.GET, delegate (IGraphResult Result) {
                                    // The raw friend list JSON is parsed into CFBfriends; each
                                    // friend's picture URL, or "none" for a silhouette, is stored
                                    // under the friend id in the same dictionary as the player's
                                    // own.
                                    CFBfriends tFBfriends = JsonUtility.FromJson<CFBfriends>(Result.RawResult.ToString());
                                    StringBuilder idstring = new StringBuilder ();
                                    for (int j = 0; j < tFBfriends.data.Length; j++) {
                                        idstring.Append(tFBfriends.data[j].id);
                                        idstring.Append(",");
                                        if (!tFBfriends.data[j].picture.data.is_silhouette) {
                                             CGamePlayerMgr.GetInst().mDICFBurl[tFBfriends.data[j].id] = tFBfriends.data[j].picture.data.url;
                                        } else {
                                             CGamePlayerMgr.GetInst().mDICFBurl[tFBfriends.data[j].id] = "none";
                                        }
                                    }
                                    CGamePlayerMgr.GetInst().mFBmFriends = string.Empty;
                                    CGamePlayerMgr.GetInst().mFBmFriends = idstring.ToString ();
                                    // The ids are joined with a trailing comma that is cut off
                                    // here; for example ids 11 and 22 build "11,22," and become
                                    // "11,22". With no friends the string stays empty and is left
                                    // as is.
                                    if (CGamePlayerMgr.GetInst().mFBmFriends.Length > 1) {
                                        CGamePlayerMgr.GetInst().mFBmFriends = CGamePlayerMgr.GetInst().mFBmFriends.Substring(0, CGamePlayerMgr.GetInst().mFBmFriends.Length - 1);
                                    }
                                    // The uuid is reloaded from preferences just before the zone
                                    // request, so the get.zone and user.login calls that follow
                                    // use the Facebook-linked account.
                                    uuid = PlayerPrefs.GetString ("uuid");
                                    OnGetZoneReq();

                                });
                            }
                        });
                    }
                }
            });
        } else {
            CErrorMsgMold tMold;
            tMold = Instantiate( CGamePFDataMgr.GetInst().PFErrorMsgMold );
            tMold.FBError ();
        }
    }

    /// <summary>
    /// Keeps the latest Firebase registration token as the push id; every later login request sends
    /// the value held at that moment.
    /// </summary>
    public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("Received Registration Token: " + token.Token);
        CGamePlayerMgr.GetInst().mPushID = token.Token;
    }

    /// <summary>
    /// Incoming messages are only written to the log; nothing else in this class reacts to them.
    /// </summary>
    public void OnMessageReceived(object sender, MessageReceivedEventArgs e) {
        Debug.Log("Received a new message from: " + e.Message.From);
    }
}
