// Stand-in for the Java side of the AdPopcorn offerwall/ad SDK (the Android class the game's
// src/IgawAdPopcornUnityPluginAOS.cs calls through AndroidJavaClass). It prints each call and
// answers through the connectors (AndroidJavaProxy) the game registered, on the next frame: the
// offerwall closes at once, no reward is pending, there are no video or popup ads.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.StandIn;

internal static class AdPopcornAndroidPlugin
{
    private const string JAVA_CLASS = "com.igaworks.adpopcorn.plugin.unity.IgawAdPopcornUnityPlugin";

    // listener setter name -> the connector handed to it
    private static Dictionary<string, object> mListeners = new Dictionary<string, object>();

    [ModuleInitializer]
    internal static void Register()
    {
        AndroidBridge.Register(JAVA_CLASS, Call);
    }

    private static object Call(string method, object[] args)
    {
        Debug.Log("[AdPopcorn] " + method + "(" + string.Join(", ", args ?? new object[0]) + ")");
        switch (method)
        {
            case "setAdpopcornOfferwallEventListener":
            case "setAdpopcornVideoEventListener":
            case "setClientRewardCallbackListener":
            case "setAdpopcornTotalRewardInfoEventListener":
            case "setAdpopcornUnityPopupAdEventListener":
                mListeners[method] = args[0];
                break;
            case "openOfferwall":
            case "openDialogTypeOfferwall":
            case "openFeedOfferWall":
                Answer("setAdpopcornOfferwallEventListener", "OnClosedOfferWallPage");
                break;
            case "didGiveRewardItem":
                Answer("setClientRewardCallbackListener", "onDidGiveRewardItemResult", false, "no pending reward", -1, args[1]);
                break;
            case "getEarnableTotalRewardInfo":
                Answer("setAdpopcornTotalRewardInfoEventListener", "OnEarnableTotalRewardInfo", true, 0, "0");
                break;
            case "loadVideoAd":
                Answer("setAdpopcornVideoEventListener", "OnLoadVideoAdFailure", 1, "no ad");
                break;
            case "showVideoAd":
                Answer("setAdpopcornVideoEventListener", "OnShowVideoAdFailure", 1, "no ad");
                break;
            case "loadPopupAd":
                Answer("setAdpopcornUnityPopupAdEventListener", "OnLoadPopupAdFailure", 1, "no ad");
                break;
            case "showPopupAd":
                Answer("setAdpopcornUnityPopupAdEventListener", "OnShowPopupAdFailure", 1, "no ad");
                break;
        }
        return null;
    }

    // Calls the connector's callback by name, as the Java side calls a proxy.
    private static void Answer(string listener, string callback, params object[] args)
    {
        object tProxy;
        if (mListeners.TryGetValue(listener, out tProxy) && tProxy is AndroidJavaProxy)
        {
            Runtime.Post(() => ((AndroidJavaProxy)tProxy).Invoke(callback, args));
        }
    }
}
