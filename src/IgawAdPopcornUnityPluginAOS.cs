/*
 * Bridges a Unity game to an Android ad library by forwarding offerwall, video ad, popup ad,
 * reward and styling requests as static calls on one Java class through an AndroidJavaClass
 * handle. Callbacks come back the other way: the listener registration methods pass Java a
 * connector built around this component, and the explicit interface implementations at the bottom
 * pack the callback arguments into result objects and raise matching static C# events with this
 * component as sender. getInstance must run before any other instance method, because it creates
 * both the component and the Java class handle that every other method dereferences. A static
 * counter in Awake lets only the first component ever created survive, and it persists across
 * scene loads.
 */
using UnityEngine;
using System.Collections;
using System;

public class IgawAdPopcornUnityPluginAOS : MonoBehaviour, IAPOfferwallEventListener ,IAPVideoEventListener ,IAPClientRewardCallbackListener,IAPRewardInfoListener,IAPPopupAdEventListener{
	/// <summary>
	/// Nothing in this class reads this string; it is exposed only for callers.
	/// </summary>
	static public String AdPopcornPluginVersion = "v6.0.7a"; 		

	/// <summary>
	/// Set by the first getInstance call and returned unchanged by every later call.
	/// </summary>
	static private IgawAdPopcornUnityPluginAOS _igawAdPopcornUnityPluginAOSInstance = null;
	/// <summary>
	/// Stays null until getInstance runs, so calling any instance method below before getInstance
	/// throws NullReferenceException.
	/// </summary>
	static private AndroidJavaClass _igaworkAdPopcornsUnityPluginAosClass = null;
	
	#region OfferWall Event
	
	/// <summary>
	/// Each event starts with an empty delegate, so raising it with no subscribers does nothing.
	/// Because the events are static, handlers stay attached across scene loads until they are
	/// removed.
	/// </summary>
	static public event EventHandler<EventArgs> OnClosedOfferWallPage = delegate {};
	
	#endregion
	
	#region Video Event

	static public event EventHandler<EventArgs> OnLoadVideoAdSuccess = delegate{};
	
    static public event EventHandler<APErrorResult> OnLoadVideoAdFailure = delegate{};
	
    static public event EventHandler<EventArgs> OnShowVideoAdSuccess = delegate{};
	
    static public event EventHandler<APErrorResult> OnShowVideoAdFailure = delegate{};
	
    static public event EventHandler<EventArgs> OnVideoAdClose = delegate{};
	
	#endregion
	
	#region Client Sideback Event

	static public event EventHandler<APClientRewardItem> OnGetRewardInfo = delegate{};
	
    static public event EventHandler<APDidGiveRewardItemResult> OnDidGiveRewardItemRequestResult = delegate{};
	
	#endregion
	
	#region Offerwall TotalRewardInfo Event

    static public event EventHandler<APTotalRewardInfo> OnEarnableTotalRewardInfo = delegate {};
		
	#endregion
	
	#region PopupAd Event
	static public event EventHandler<EventArgs> OnLoadPopupAdSuccess = delegate { };

	static public event EventHandler<APErrorResult> OnLoadPopupAdFailure = delegate { };

	static public event EventHandler<EventArgs> OnShowPopupAdSuccess = delegate { };

	static public event EventHandler<APErrorResult> OnShowPopupAdFailure = delegate { };

	static public event EventHandler<EventArgs> OnPopupAdClose = delegate { };
	#endregion

	/// <summary>
	/// Counts every Awake call in the whole run and is never decremented, so only the first
	/// component ever created gets index 0.
	/// </summary>
	static private int numOfObject = 0;
	private int currentObjectIndex;

	private void Awake () {
		// Example: the first component to wake takes index 0 and the counter becomes 1. A second
		// one takes index 1 and is destroyed below, even after the first is gone.
		currentObjectIndex = numOfObject;
		numOfObject++;

		Debug.Log("IgawAdPopcornUnityPluginAOS Awake");
		
		if (currentObjectIndex == 0) {
			// The kept component is not unloaded on scene changes, so it stays available to
			// receive the interface callbacks.
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}  

	static public IgawAdPopcornUnityPluginAOS getInstance() {
		if(_igawAdPopcornUnityPluginAOSInstance == null) {
			GameObject igawAdPopcornUnityPluginAOSGameObject = new GameObject("IgawAdPopcornUnityPluginAOS");
			// AddComponent runs Awake on the new component at once, which advances numOfObject
			// before the reference is stored.
			_igawAdPopcornUnityPluginAOSInstance = igawAdPopcornUnityPluginAOSGameObject.AddComponent<IgawAdPopcornUnityPluginAOS>();			
		}
		
		if(_igaworkAdPopcornsUnityPluginAosClass == null) {
			// The handle is created once and shared by every method through the static field.
			_igaworkAdPopcornsUnityPluginAosClass = new AndroidJavaClass("com.igaworks.adpopcorn.plugin.unity.IgawAdPopcornUnityPlugin");
		}
		
		return _igawAdPopcornUnityPluginAOSInstance;
	}
	
	/// <summary>
	/// 오퍼월을 오픈합니다.
	/// </summary>
	/// 
	public void openOfferwall() {
		// Most public methods below are thin pass-throughs: they call the Java static method of
		// the same name and pass their arguments on unchanged, with no return value.
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic ("openOfferwall");
	}
	
	public void openDialogTypeOfferwall() {
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic ("openDialogTypeOfferwall");
	}

	public void openFeedOfferWall() {
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic ("openFeedOfferWall");
	}

	/// <summary>
	/// 유저의 userId를 설정해줍니다.
	/// </summary>
	public void setUserId(String userId) {
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic ("setUserId",userId);		
	} 
	
	
	/// <summary>
	///  비디오 광고를 로드합니다.
	/// </summary>
	public void loadVideoAd() {
        // Returns nothing. The C# side learns the outcome only through the IAPVideoEventListener
        // methods below, which raise the video events.
        _igaworkAdPopcornsUnityPluginAosClass.CallStatic("loadVideoAd");
    }
    /// <summary>
    ///  로드된 비디오 광고를 출력합니다.
    /// </summary>
    public void showVideoAd() {
        _igaworkAdPopcornsUnityPluginAosClass.CallStatic("showVideoAd");
    } 

	/// <summary>
	///  Releaase1(국내)에서 캐시형 광고 집행 가능 앱 여부 체크
	/// </summary>
	public void setCashRewardAppFlag(bool flag) {
        _igaworkAdPopcornsUnityPluginAosClass.CallStatic("setCashRewardAppFlag", flag);
    }

    /// <summary>
    /// 주어진 기간 동안, Offerwall에서 달성 가능한 총 보상 정보를 조회합니다.
    /// </summary>
    public void getEarnableTotalRewardInfo() {
        // The query result reaches C# only through IAPRewardInfoListener.OnEarnableTotalRewardInfo
        // below.
        _igaworkAdPopcornsUnityPluginAosClass.CallStatic("getEarnableTotalRewardInfo");
    }

    /// <summary>
    /// 특정 색상을 표현하는 \#'{xxxxxx}'와 같은 식의 hex code\를 받아 Integer형 색상 코드값으로 변환해줍니다.
    /// </summary>
    /// <returns>The color code.</returns>
    /// <param name="hexColorCode">Color code.</param>
	public int getColorCode(String hexColorCode){				
		// AllowHexSpecifier accepts bare hex digits only, with no '#' or "0x" prefix and no
		// surrounding spaces; anything else throws FormatException. Example: "FF0000" gives
		// 16711680. An eight-digit value such as "FF000000" is read as two's complement and gives
		// -16777216.
		return int.Parse(hexColorCode, System.Globalization.NumberStyles.AllowHexSpecifier);

	}

	/// <summary>
	/// 오퍼월 UI를 커스터마이징하기 위한 API입니다. :addCustomOfferwallStyle
	/// Hashtable 상세 설명 : <Key, Value>
	/// <CustomStyle.key_string, String Value>
	/// <CustomStyle.key_boolean, boolean Value>
	/// <CustomStyle.key_iconSize, APSize in IgawAdpopcornAPJSON.cs Value>
	/// <CustomStyle.key_int, Int Value>
	/// </summary>
    public void setCustomOfferwallStyle(Hashtable customOfferwallStyleTable) {
        // An empty table makes no Java calls at all.
        if (customOfferwallStyleTable.Count > 0) {
            
            // The foreach casts each key to String, so a non-string key throws
            // InvalidCastException partway through, after the earlier keys have already been sent
            // to Java.
            foreach (String key in customOfferwallStyleTable.Keys) {
                // Keys are sorted by membership in three fixed lists of CustomStyle names: string
                // styles, boolean styles and APSize styles. For the first two lists the value
                // object is passed on without conversion.
                if (key.Equals(CustomStyle.OFFERWALL_TITLE_TEXT) || key.Equals(CustomStyle.TERMS_OF_USE_OFFERWALL)
                    || key.Equals(CustomStyle.TOP_BAR_EXPAND_MENU_TITLE_TEXT) || key.Equals(CustomStyle.TOP_BAR_EXPAND_MENU_SUB_TEXT) ||key.Equals(CustomStyle.BOTTOM_BAR_IGAWORKS_LINK_TEXT)
                    || key.Equals(CustomStyle.BOTTOM_BAR_IGAWORKS_LINK_URL) || key.Equals(CustomStyle.PRIVACY_POLICE_DIALOG_CUSTOM_TEXT) 
                    || key.Equals(CustomStyle.DEFAULT_LANGUAGE)) {                    

                    _igaworkAdPopcornsUnityPluginAosClass.CallStatic("setCustomStringOfferwallStyle", key, customOfferwallStyleTable[key]);

                } else if (key.Equals(CustomStyle.TOP_BAR_TEXT_BOLD) || key.Equals(CustomStyle.OFFERWALL_NAVIGATION_TOP_BAR_MODE) || key.Equals(CustomStyle.ENABLE_OFFERWALL_TOP_BAR_SHADOW) || key.Equals(CustomStyle.ENABLE_REWARD_HISTORY_DIALOG_TOP_BAR_SHADOW)
                    || key.Equals(CustomStyle.ENABLE_CS_DIALOG_TOP_BAR_SHADOW) || key.Equals(CustomStyle.ALWAYS_SHOW_OFFERWALL_TOP_BAR_SHADOW) || key.Equals(CustomStyle.USE_MATERIAL_STYLE_CAMPAIGN_DIALOG)
                    || key.Equals(CustomStyle.USE_MATERIAL_STYLE_COMMON_DIALOG) || key.Equals(CustomStyle.DISABLE_CAMPAIGN_BADGE) || key.Equals(CustomStyle.TOP_BAR_SHADOW) 
                    || key.Equals(CustomStyle.ENABLE_TOP_BAR_EXPAND_MENU) || key.Equals(CustomStyle.BOTTOM_BAR_CLICKABLE_IGAWORKS_LINK_TEXT) || key.Equals(CustomStyle.USE_MULITI_LANGUAGE)) {

                    _igaworkAdPopcornsUnityPluginAosClass.CallStatic("setCustomBooleanOfferwallStyle", key, customOfferwallStyleTable[key]);

                } else if (key.Equals(CustomStyle.TOP_BAR_CLOSE_BTN_RESOURCE_SIZE) || key.Equals(CustomStyle.OFFERWALL_TITLE_LOGO_RESOURCE_SIZE) 
					|| key.Equals(CustomStyle.TOP_BAR_BACK_BTN_RESOURCE_SIZE) || key.Equals(CustomStyle.CAMPAIGN_LIST_APP_ICON_SIZE)
                    || key.Equals(CustomStyle.CAMPAIGN_LIST_BADGE_SIZE) || key.Equals(CustomStyle.CAMPAIGN_LIST_COMING_SOON_BADGE_SIZE) || key.Equals(CustomStyle.CAMPAIGN_LIST_REWARD_VIEW_SIZE)
					|| key.Equals(CustomStyle.CAMPAIGN_DIALOG_APP_ICON_SIZE) || key.Equals(CustomStyle.CAMPAIGN_DIALOG_BADGE_SIZE) || key.Equals(CustomStyle.CAMPAIGN_DIALOG_REWARD_VIEW_SIZE) 
                    || key.Equals(CustomStyle.CAMPAIGN_DIALOG_POSITIVE_BTN_SIZE) || key.Equals(CustomStyle.CAMPAIGN_DIALOG_NEGATIVE_BTN_SIZE) || key.Equals(CustomStyle.COMMON_DIALOG_POSITIVE_BTN_SIZE) 
                    || key.Equals(CustomStyle.COMMON_DIALOG_NEGATIVE_BTN_SIZE) || key.Equals(CustomStyle.REWARD_HISTORY_BTN_SIZE) || key.Equals(CustomStyle.CS_DIALOG_SEND_BTN_SIZE) 
                    || key.Equals(CustomStyle.PRIVACY_POLICE_DIALOG_CHECKBOX_SIZE)) {
                    // The value must be an APSize, or this cast throws InvalidCastException. Width
                    // and height go to Java as two separate arguments.
                    APSize tmpApSize = (APSize)customOfferwallStyleTable[key];
					_igaworkAdPopcornsUnityPluginAosClass.CallStatic("setCustomSizeOfferwallStyle", key, tmpApSize.getWidth(), tmpApSize.getHeight());

                } else {
                    // Any key in none of the three lists is sent to the int setter, including an
                    // unrecognised one.
                    _igaworkAdPopcornsUnityPluginAosClass.CallStatic("setCustomIntOfferwallStyle", key, customOfferwallStyleTable[key]);

                }
            }
        }
    }

    /// <summary>
    /// 오퍼월 UI 커스터마이징 삭제 (default UI 변경)
    /// </summary>
    public void clearCustomOfferwallStyle()
    {
        _igaworkAdPopcornsUnityPluginAosClass.CallStatic("clearCustomOfferwallStyle");

    }	
	
	public void setAdpopcornOfferwallEventListener() {
		 // Each call creates a new connector that wraps this instance.
		 // IAPOfferwallEventListener.OnClosedOfferWallPage below is the C# end that raises the
		 // matching event.
		 _igaworkAdPopcornsUnityPluginAosClass.CallStatic("setAdpopcornOfferwallEventListener", (new APOfferwallListenerConnector(this)) );
	}
	
	public void setAdpopcornVideoEventListener() {
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic("setAdpopcornVideoEventListener", (new APVideoEventConnector(this)));
	}
	
	//Client Sideback 처리 방식은 반드시 이 함수로우 불러주어야 합니다. 
	public void setClientRewardEventListener() {
		// The Java method name here, setClientRewardCallbackListener, differs from this method's
		// name.
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic("setClientRewardCallbackListener", (new APClientRewardCallbackConnetor(this)));
    } 		

   	public void setAdPopcornTotalRewardInfoEventListener(){
        // The Java method name differs in case and wording from this method's name.
        _igaworkAdPopcornsUnityPluginAosClass.CallStatic("setAdpopcornTotalRewardInfoEventListener", (new APRewardInfoCallbackConnector(this)));
   	}
	
	public void getClientPendingRewardItems() {
		// Pending items reach C# only through onGetRewardInfo below, as APClientRewardItem values.
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic ("getClientPendingRewardItems");
	}
	
	public void didGiveRewardItem(String cv,String rewardkey) {
		// Argument order is cv first, then rewardkey. Swapping them still compiles, because both
		// are strings.
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic ("didGiveRewardItem", cv , rewardkey);
	}
	
	// only landscape mode
	public void setSensorLandscapeEnable(bool enable){

        _igaworkAdPopcornsUnityPluginAosClass.CallStatic ("setSensorLandscapeEnable" , enable);

	}

    /// <summary>
    /// set permission for dynamic permission control
    /// </summary>
    /// <param name="exceptionPermissionList"></param>
    public void setExceptionPermissionList(int exceptionPermissionList)
    {

        _igaworkAdPopcornsUnityPluginAosClass.CallStatic("setExceptionPermissionList", exceptionPermissionList);
    }	

#region PopupAd

	public void setAdpopcornPopupAdEventListener()
	{
		// The Java method name has an extra Unity segment compared with this method's name, and
		// each call creates a new connector.
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic("setAdpopcornUnityPopupAdEventListener",(new APPopupAdEventConnector(this)));
	}


	public void loadPopupAd()
	{
		// Returns nothing. The outcome reaches C# only through the IAPPopupAdEventListener methods
		// below.
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic("loadPopupAd");
	}


	public void showPopupAd()
	{
		// Like showVideoAd, this reports nothing back directly. Success or failure is raised
		// through the popup events.
		_igaworkAdPopcornsUnityPluginAosClass.CallStatic("showPopupAd");
	}	
#endregion
	#region IAPOfferwallEventListener
	
	/// <summary>
	/// These are explicit interface implementations, callable only through the interface type, so
	/// game code sees only the static events.
	/// </summary>
	void IAPOfferwallEventListener.OnClosedOfferWallPage() {
		Debug.Log ("IAPOfferwallEventListener.OnClosedOfferWallPage()");
		if (OnClosedOfferWallPage != null) OnClosedOfferWallPage (this, EventArgs.Empty);
	}
	
	#endregion
	
	#region IAPVideoEventListener
	
	void IAPVideoEventListener.OnLoadVideoAdSuccess() {
		Debug.Log ("IAPVideoEventListener.OnLoadVideoAdSuccess()");
		if (OnLoadVideoAdSuccess != null) OnLoadVideoAdSuccess (this, EventArgs.Empty);
	}
	
	/// <summary>
	/// Failure callbacks take a raw code and message and repack them for the event.
	/// </summary>
	void IAPVideoEventListener.OnLoadVideoAdFailure(int errorCode, String errorMessage) {
		Debug.Log ("IAPVideoEventListener.OnLoadVideoAdFailure()");

		if (OnLoadVideoAdFailure != null) {
            // A new APErrorResult is built for each callback, so every raise carries its own
            // object.
            APErrorResult tmpErrorInfo = new APErrorResult();
            tmpErrorInfo.errorCode = errorCode;
            tmpErrorInfo.errorMessage = errorMessage;
            OnLoadVideoAdFailure (this, tmpErrorInfo);
		}
	}
	
	void IAPVideoEventListener.OnShowVideoAdSuccess() {
		Debug.Log ("IAPVideoEventListener.OnShowVideoAdSuccess()");
		if (OnShowVideoAdSuccess != null) OnShowVideoAdSuccess (this, EventArgs.Empty);
	}
	
	void IAPVideoEventListener.OnShowVideoAdFailure(int errorCode, String errorMessage) {
		Debug.Log ("IAPVideoEventListener.OnShowVideoAdFailure()");
		if (OnShowVideoAdFailure != null) {
            APErrorResult tmpErrorInfo = new APErrorResult();
            tmpErrorInfo.errorCode = errorCode;
            tmpErrorInfo.errorMessage = errorMessage;
            OnShowVideoAdFailure (this, tmpErrorInfo);
		}
	}
	
	/// <summary>
	/// Close carries EventArgs.Empty, like the success callbacks.
	/// </summary>
	void IAPVideoEventListener.OnVideoAdClose() {
		Debug.Log ("IAPVideoEventListener.OnVideoAdClose()");
		if (OnVideoAdClose != null) OnVideoAdClose (this, EventArgs.Empty);
	}
	
	#endregion
	
	#region IAPClientRewardCallbackListener
	
    /**
	 * @param isSuccess
	 * Client sideback 방식으로 지급되는 리워드에 대한 정보가 있는지 여부를 콜백으로 전달해줍니다
	 * 만일 success를 false로 전달받는다면, 지급 가능한 Client sideback 리워드가 없다는 의미입니다
	 * 
	 * @param message
	 * isSuccess가 true의 경우 : 해당 리워드 정보에 대한 설명
	 * isSuccess가 false의 경우 : 해당 리워드 정보의 분류 코드에 따른 설명 
	 * 
	 * @param campaignKey
	 * 어떤 캠페인을 달성하여 리워드 받았는 고유한 키
	 * 
	 * @param campaignName
	 * 어떤 캠페인을 달성하여 리워드 받았는 고유한 캠페인 명
	 * 
	 * @param quantity
	 * 받은 리워드의 수량
	 * 
	 * @param cv
	 * 받은 리워드의 단위
	 * @param rewardkey
	 * 리워드를 고유하게 식별할 수 있는 키
	 */
	void IAPClientRewardCallbackListener.onGetRewardInfo(bool isSuccess , String message ,String campaignKey , String campaignName, long quantity , String cv ,String rewardKey ){
		Debug.Log ("IAPClientRewardCallbackListener.onGetRewardInfo()");

         if (OnGetRewardInfo != null)
        {
            // All seven arguments are copied, even when isSuccess is false. Handlers must
            // therefore check isSuccess before crediting quantity in cv.
            APClientRewardItem tmpRewardInfo = new APClientRewardItem();
            tmpRewardInfo.isSuccess = isSuccess;
            tmpRewardInfo.message = message;
            tmpRewardInfo.campaignKey = campaignKey;
            tmpRewardInfo.campaignName = campaignName;
            tmpRewardInfo.quantity = quantity;
            tmpRewardInfo.cv = cv;
            tmpRewardInfo.rewardKey = rewardKey;

            OnGetRewardInfo(this, tmpRewardInfo);
        }
	}

    /**
	 * 
	 * @param isSuccess
	 * client sideback 방식에 의해 보상 완료를 처리하기 위한 요청이 정상적으로 동작했는지 그 여부를 콜백으로 전달해줍니다.
	 * 
	 * @param resultCode
	 * 실패했을 경우 해당 실패 코드
	 */
	void IAPClientRewardCallbackListener.onDidGiveRewardItemResult(bool isSuccess, String message, int resultCode , String completedRewardKey) {
		Debug.Log ("IAPClientRewardCallbackListener.onDidGiveRewardItemResult()");

        if (OnDidGiveRewardItemRequestResult != null)
        {
            // The object carries completedRewardKey, which lets a handler compare it with the
            // reward key it passed to didGiveRewardItem.
            APDidGiveRewardItemResult tmpDidGiveRewardItemResult = new APDidGiveRewardItemResult();
            tmpDidGiveRewardItemResult.isSuccess = isSuccess;
            tmpDidGiveRewardItemResult.message = message;
            tmpDidGiveRewardItemResult.resultCode = resultCode;
            tmpDidGiveRewardItemResult.completedRewardKey = completedRewardKey;
            OnDidGiveRewardItemRequestResult(this, tmpDidGiveRewardItemResult);
        }
	}	
	#endregion
	#region IAPRewardInfoListener

    /**
	 * 
	 * @param queryResult
	 * 주어진 기간 동안, Offerwall에서 달성 가능한 총 보상이 있는지 여부를 콜백으로 전달해줍니다.
	 * 
	 * @param totalCount
	 * 주어진 기간 동안, Offerwall에서 달성 가능한 총 보상 Item의 수를 전달해줍니다.
	 * 
	 * @param totalReward
	 * 주어진 기간 동안, Offerwall에서 달성 가능한 총 보상의 수량 및 cv를 전달해줍니다.
	 * 
	 */
	void IAPRewardInfoListener.OnEarnableTotalRewardInfo(bool queryResult, int totalCount, String totalReward){
		Debug.Log ("IAPRewardInfoListener.OnEarnableTotalRewardInfo()");

        if (OnEarnableTotalRewardInfo != null) {
            // totalReward stays a string and is passed on without parsing. totalCount and
            // queryResult are copied as received.
            APTotalRewardInfo tmpTotalRewardInfo = new APTotalRewardInfo();
            tmpTotalRewardInfo.queryResult = queryResult;
            tmpTotalRewardInfo.totalCount = totalCount;
            tmpTotalRewardInfo.totalReward = totalReward;
            OnEarnableTotalRewardInfo(this, tmpTotalRewardInfo);
        }
	}	
#endregion

#region PopupAd
	/// <summary>
	/// The popup callbacks mirror the video ones: success and close raise with EventArgs.Empty.
	/// </summary>
	void IAPPopupAdEventListener.OnLoadPopupAdSuccess()
	{
		Debug.Log ("IAPPopupAdEventListener.OnLoadPopupAdSuccess()");
		
		if (OnLoadPopupAdSuccess != null) OnLoadPopupAdSuccess (this, EventArgs.Empty);
	}	
	
	void IAPPopupAdEventListener.OnLoadPopupAdFailure(int errorCode, String errorMessage){
		Debug.Log ("IAPPopupAdEventListener.OnLoadPopupAdFailure()");
		
		if (OnLoadPopupAdFailure != null) {
            // As with the video failures, a new APErrorResult carries the Java error code and
            // message to handlers.
            APErrorResult tmpErrorInfo = new APErrorResult();
            tmpErrorInfo.errorCode = errorCode;
            tmpErrorInfo.errorMessage = errorMessage;
            OnLoadPopupAdFailure (this, tmpErrorInfo);
		}
	}
		
	void IAPPopupAdEventListener.OnShowPopupAdSuccess(){
		Debug.Log ("IAPPopupAdEventListener.OnShowPopupAdSuccess()");
		
		if (OnShowPopupAdSuccess != null) OnShowPopupAdSuccess (this, EventArgs.Empty);
	}
	
	void IAPPopupAdEventListener.OnShowPopupAdFailure(int errorCode, String errorMessage){
		Debug.Log ("IAPPopupAdEventListener.OnShowPopupAdFailure()");
		// The show failure is packed the same way as the load failure but raises a separate event,
		// so handlers can tell the two apart.
		if (OnShowPopupAdFailure != null) {
            APErrorResult tmpErrorInfo = new APErrorResult();
            tmpErrorInfo.errorCode = errorCode;
            tmpErrorInfo.errorMessage = errorMessage;
            OnShowPopupAdFailure (this, tmpErrorInfo);
		}
	}
	
	/// <summary>
	/// Raised last in the popup flow handled here, with no payload.
	/// </summary>
	void IAPPopupAdEventListener.OnPopupAdClose(){
		Debug.Log ("IAPPopupAdEventListener.OnPopupAdClose()");
		if (OnPopupAdClose != null) OnPopupAdClose (this, EventArgs.Empty);
	}
	#endregion
    }
