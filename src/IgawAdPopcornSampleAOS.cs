/*
 * Drives the IgawAdPopcornUnityPluginAOS singleton from an on-screen test panel. Start sets a user
 * id, asks the plugin to register each listener group and subscribes handlers to the plugin's
 * static events, and OnDestroy removes the same fourteen handlers. OnGUI draws eight buttons that
 * each forward one request to the plugin. Results come back through the events: closing the
 * offerwall page triggers a pending-reward query, and each reward info reply is answered with
 * didGiveRewardItem. Most other handlers only log a marker line.
 */
using UnityEngine;

public class IgawAdPopcornSampleAOS : MonoBehaviour {

	/// <summary>
	/// Eight 200 by 200 pixel buttons in a two-column grid: x is 100 or 340, leaving a 40 pixel gap
	/// after the first column's right edge at 300, and rows start at y 220, 430, 640 and 850,
	/// leaving 10 pixels between a row ending at 420 and the next.
	/// </summary>
	Rect rectangle_1_1 = new Rect (100, 220, 200, 200);
	Rect rectangle_1_2 = new Rect (340, 220, 200, 200);
	Rect rectangle_1_3 = new Rect (100, 430, 200, 200);
	Rect rectangle_1_4 = new Rect (340, 430, 200, 200);
	Rect rectangle_1_5 = new Rect (100, 640, 200, 200);
	Rect rectangle_1_6 = new Rect (340, 640, 200, 200);
	Rect rectangle_1_7 = new Rect (100, 850, 200, 200);
	Rect rectangle_1_8 = new Rect (340, 850, 200, 200);

	void Start ()
	{
		// A fixed literal user id is set on the singleton before any listener group is registered.
		IgawAdPopcornUnityPluginAOS.getInstance().setUserId("UNITY_TEST_USN");

		/* offerwall event listener */
		IgawAdPopcornUnityPluginAOS.getInstance().setAdpopcornOfferwallEventListener();
		// These events are static on the plugin class, so a subscription outlives this component;
		// every += here has a matching -= in OnDestroy, and a new handler needs both.
		IgawAdPopcornUnityPluginAOS.OnClosedOfferWallPage += mOnClosedOfferwallPage;

		/* video event listener */
		IgawAdPopcornUnityPluginAOS.getInstance().setAdpopcornVideoEventListener();
		// Video handlers cover load and show, each with a success and a failure event, plus a
		// close event; the failure events pass an APErrorResult instead of EventArgs.
		IgawAdPopcornUnityPluginAOS.OnLoadVideoAdFailure += mOnLoadVideoAdFailure;
		IgawAdPopcornUnityPluginAOS.OnLoadVideoAdSuccess += mOnLoadVideoAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnShowVideoAdFailure += mOnShowVideoAdFailure;
		IgawAdPopcornUnityPluginAOS.OnShowVideoAdSuccess += mOnShowVideoAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnVideoAdClose += mOnVideoAdClose;

		/* client reward event listener */
		IgawAdPopcornUnityPluginAOS.getInstance().setClientRewardEventListener();
		// Reward info is handled by mOnGetRewardInfo, which calls didGiveRewardItem;
		// mOnDidGiveRewardItemRequestResult only logs the completed key.
		IgawAdPopcornUnityPluginAOS.OnGetRewardInfo += mOnGetRewardInfo;
		IgawAdPopcornUnityPluginAOS.OnDidGiveRewardItemRequestResult += mOnDidGiveRewardItemRequestResult;

		/* total reward event listener */
		IgawAdPopcornUnityPluginAOS.getInstance().setAdPopcornTotalRewardInfoEventListener();
		IgawAdPopcornUnityPluginAOS.OnEarnableTotalRewardInfo += mOnEarnableTotalRewardInfo;

		/* popup event listener */
		IgawAdPopcornUnityPluginAOS.getInstance().setAdpopcornPopupAdEventListener();
		// The popup group mirrors the video group: load and show success and failure, then close.
		IgawAdPopcornUnityPluginAOS.OnLoadPopupAdFailure += mOnLoadPopupAdFailure;
		IgawAdPopcornUnityPluginAOS.OnLoadPopupAdSuccess += mOnLoadPopupAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnShowPopupAdFailure += mOnShowPopupAdFailure;
		IgawAdPopcornUnityPluginAOS.OnShowPopupAdSuccess += mOnShowPopupAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnPopupAdClose += mOnPopupAdClose;
	}

	void Stop () 
	{ 
		/* do nothing */
	}

	/// <summary>
	/// GUI.Button returns true only for the GUI event in which a click completes, so although OnGUI
	/// can run several times a frame, each click sends one request.
	/// </summary>
	void OnGUI()
	{
		if (GUI.Button (rectangle_1_1, "OpenOfferwall")) {
			IgawAdPopcornUnityPluginAOS.getInstance().openOfferwall(); 
		}

		if (GUI.Button (rectangle_1_2, "openFeedOfferWall")) {
			IgawAdPopcornUnityPluginAOS.getInstance().openFeedOfferWall();
		}

		// Loading and showing the popup ad are separate buttons; their outcomes arrive through the
		// popup events subscribed in Start.
		if (GUI.Button (rectangle_1_3, "loadPopupAd")) {
			IgawAdPopcornUnityPluginAOS.getInstance().loadPopupAd();
		}

		if (GUI.Button (rectangle_1_4, "showPopupAd")) {
			IgawAdPopcornUnityPluginAOS.getInstance().showPopupAd();
		}

		if (GUI.Button (rectangle_1_5, "setCustomOfferwallStyle")) {
			// The style table is built locally on each click rather than kept in a field.
			this.makeCustomStyle ();
		}

		if (GUI.Button (rectangle_1_6, "clearCustomOfferwallStyle")) {
			IgawAdPopcornUnityPluginAOS.getInstance().clearCustomOfferwallStyle ();
		}

		// The same query is also sent from mOnClosedOfferwallPage, so it runs both on demand and
		// whenever the offerwall page closes.
		if (GUI.Button (rectangle_1_7, "getClientPendingRewardItems")) {
			IgawAdPopcornUnityPluginAOS.getInstance().getClientPendingRewardItems();
		}

		if (GUI.Button (rectangle_1_8, "getEarnableTotalRewardInfo")) {
			IgawAdPopcornUnityPluginAOS.getInstance().getEarnableTotalRewardInfo();
		}
	}

	/// <summary>
	/// Fills a Hashtable keyed by CustomStyle constants with mixed value types (int, string, bool,
	/// APSize and color values from getColorCode) and hands it whole to setCustomOfferwallStyle.
	/// Hashtable.Add throws ArgumentException on a duplicate key, so each key may appear only once
	/// here.
	/// </summary>
	void makeCustomStyle()
	{
		System.Collections.Hashtable test = new System.Collections.Hashtable();

		/* tob bar */
		test.Add(CustomStyle.TOP_BAR_HEIGHT, 70);
		test.Add(CustomStyle.OFFERWALL_TITLE_TEXT, "Unity Offerwall");
		test.Add(CustomStyle.TOP_BAR_TEXT_BOLD, true);
		// Color entries are produced by the plugin's getColorCode from a hex string, unlike the
		// plain int, string and bool entries.
		test.Add(CustomStyle.TOP_BAR_TEXT_COLOR, IgawAdPopcornUnityPluginAOS.getInstance().getColorCode("ffff0000"));

		/* cpa badge */
		test.Add(CustomStyle.CAMPAIGN_LIST_BADGE_SIZE, new APSize (90, 30));

		/* expand menu */
		test.Add(CustomStyle.ENABLE_TOP_BAR_EXPAND_MENU, true);
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_BG_COLOR, IgawAdPopcornUnityPluginAOS.getInstance().getColorCode("ffEE5555"));
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_HEIGHT, 80);

		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_TITLE_TEXT, "다양한 미션에 참여하고 현금을 받아가세요!");
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_TITLE_TEXT_SIZE_DP, 16);
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_TITLE_TEXT_LR_PADDING, 12);
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_TITLE_TEXT_BOTTOM_PADDING, 10);
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_TITLE_TEXT_COLOR, IgawAdPopcornUnityPluginAOS.getInstance().getColorCode("ffffffff"));

		// The sub text holds two lines split by the \n escape inside one string value.
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_SUB_TEXT, "- 참여 보상금은 '토스 주계좌'로 즉시 지급됩니다.\n- 적립 관련 문의는 하단 '문의하기'를 이용해 주세요.");
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_SUB_TEXT_SIZE_DP, 14);
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_SUB_TEXT_LR_PADDING, 18);
		test.Add(CustomStyle.TOP_BAR_EXPAND_MENU_SUB_TEXT_COLOR, IgawAdPopcornUnityPluginAOS.getInstance().getColorCode("ffffffff"));

		/* bottom bar clickable textview test */
		test.Add(CustomStyle.BOTTOM_BAR_CLICKABLE_IGAWORKS_LINK_TEXT, true);
		test.Add(CustomStyle.BOTTOM_BAR_IGAWORKS_LINK_TEXT, "Go naver");
		test.Add(CustomStyle.BOTTOM_BAR_IGAWORKS_LINK_URL, "http://www.naver.com");

		/* popup title color */
		test.Add(CustomStyle.COMMON_POPUP_AD_TITLE_TEXT_COLOR, IgawAdPopcornUnityPluginAOS.getInstance().getColorCode("ffff0000"));

		// Nothing is applied while entries are added; the style takes effect only through this
		// single call with the finished table.
		IgawAdPopcornUnityPluginAOS.getInstance ().setCustomOfferwallStyle (test);
	}

	/// <summary>
	/// Removes every handler added in Start; without this the static events would keep referencing
	/// this destroyed component and keep invoking its methods.
	/// </summary>
	void OnDestroy()
	{
		IgawAdPopcornUnityPluginAOS.OnClosedOfferWallPage -= mOnClosedOfferwallPage;
		IgawAdPopcornUnityPluginAOS.OnLoadVideoAdFailure -= mOnLoadVideoAdFailure;
		IgawAdPopcornUnityPluginAOS.OnLoadVideoAdSuccess -= mOnLoadVideoAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnShowVideoAdFailure -= mOnShowVideoAdFailure;
		IgawAdPopcornUnityPluginAOS.OnShowVideoAdSuccess -= mOnShowVideoAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnVideoAdClose -= mOnVideoAdClose;
		IgawAdPopcornUnityPluginAOS.OnGetRewardInfo -= mOnGetRewardInfo;
		IgawAdPopcornUnityPluginAOS.OnDidGiveRewardItemRequestResult -= mOnDidGiveRewardItemRequestResult;
		IgawAdPopcornUnityPluginAOS.OnEarnableTotalRewardInfo -= mOnEarnableTotalRewardInfo;
		IgawAdPopcornUnityPluginAOS.OnLoadPopupAdFailure -= mOnLoadPopupAdFailure;
		IgawAdPopcornUnityPluginAOS.OnLoadPopupAdSuccess -= mOnLoadPopupAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnShowPopupAdFailure -= mOnShowPopupAdFailure;
		IgawAdPopcornUnityPluginAOS.OnShowPopupAdSuccess -= mOnShowPopupAdSuccess;
		IgawAdPopcornUnityPluginAOS.OnPopupAdClose -= mOnPopupAdClose;
	}

    /* offerwall */
    private void mOnClosedOfferwallPage(object sender, System.EventArgs args)
    {
        // Besides logging, this handler asks for pending client reward items each time the
        // offerwall page closes.
        Debug.Log("#################     mOnClosedOfferwallPage     ###################\n");
		IgawAdPopcornUnityPluginAOS.getInstance().getClientPendingRewardItems();
    }

    /* video */
    private void mOnLoadVideoAdSuccess(object sender , System.EventArgs args)
	{
		// The video handlers log only a fixed marker line.
		Debug.Log("#################     OnLoadVideoAdSuccess     ###################\n");
	}

	private void mOnLoadVideoAdFailure(object sender , APErrorResult errorResult)
	{	
		Debug.Log("#################     OnLoadVideoAdFailure     ###################\n");
	}

	private void mOnShowVideoAdSuccess(object sender , System.EventArgs args)
	{
		Debug.Log("#################     OnShowVideoAdSuccess     ###################\n");
	}

	private void mOnShowVideoAdFailure(object sender , APErrorResult errorResult)
	{
		Debug.Log("#################     OnShowVideoAdFailure     ###################\n");
	}

	private void mOnVideoAdClose(object sender , System.EventArgs args)
	{
		Debug.Log("#################     OnVideoAdClose     ###################\n");
	}

    /* client reward */
    private void mOnGetRewardInfo(object sender, APClientRewardItem apClientRewardItem)
    {
        // Copies the item's fields into locals, logs campaignKey, rewardKey and quantity, then
        // reports the reward through didGiveRewardItem.
        string campaignKey = apClientRewardItem.campaignKey;
        string rewardKey = apClientRewardItem.rewardKey;
        string campaignName = apClientRewardItem.campaignName;
        long quantity = apClientRewardItem.quantity;
        string cv = apClientRewardItem.cv;

        Debug.Log("################# mOnGetRewardInfo   campaignkey    ################### " + campaignKey);
        Debug.Log("################# mOnGetRewardInfo   rewardkey    ################### " + rewardKey);
        Debug.Log("################# mOnGetRewardInfo   quantity    ################### " + quantity);

        // The cv and rewardKey passed here come from the same reward item that arrived in this
        // event.
        IgawAdPopcornUnityPluginAOS.getInstance().didGiveRewardItem(cv, rewardKey);
    }

    private void mOnDidGiveRewardItemRequestResult(object sender, APDidGiveRewardItemResult apDidGvieRewardItemResult)
    {
        bool isSuccess = apDidGvieRewardItemResult.isSuccess;
        // The logged completedRewardKey can be matched against the rewardKey passed to
        // didGiveRewardItem in mOnGetRewardInfo.
        string rewardKey = apDidGvieRewardItemResult.completedRewardKey;

        Debug.Log("################# mOnDidGiveRewardItemRequestResult   rewardkey    ###################" + rewardKey);
    }

    /* total reward */
    private void mOnEarnableTotalRewardInfo(object sender , APTotalRewardInfo apTotalRewardInfo)
    {
        // Logs queryResult, totalCount and totalReward from the total reward info, one line each.
        Debug.Log("################# mOnEarnableTotalRewardInfo   queryResult    ################### " + apTotalRewardInfo.queryResult);
        Debug.Log("################# mOnEarnableTotalRewardInfo   totalCount    ################### " + apTotalRewardInfo.totalCount);
        Debug.Log("################# mOnEarnableTotalRewardInfo   totalReward    ################### " + apTotalRewardInfo.totalReward);
    }

    /* popup */
    private void mOnLoadPopupAdSuccess(object sender, System.EventArgs args)
    {
        // The popup handlers, like the video ones, log only a fixed marker line.
        Debug.Log("#################     mOnLoadPopupAdSuccess     ###################\n");
    }

    private void mOnLoadPopupAdFailure(object sender, APErrorResult errorResult)
    {
        Debug.Log("#################     mOnLoadPopupAdFailure     ###################\n");
    }

    private void mOnShowPopupAdSuccess(object sender, System.EventArgs args)
    {
        Debug.Log("#################     mOnShowPopupAdSuccess     ###################\n");
    }

    private void mOnShowPopupAdFailure(object sender, APErrorResult errorResult)
    {
        Debug.Log("#################     mOnShowPopupAdFailure     ###################\n");
    }

    private void mOnPopupAdClose(object sender, System.EventArgs args)
    {
        Debug.Log("#################     mOnPopupAdClose     ###################\n");
    }
}
