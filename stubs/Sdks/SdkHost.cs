// Stand-in for the SDKs' host side (no SDKs here): clears every SDK stand-in's state when the engine host resets.
using System.Runtime.CompilerServices;
using UnityEngine;

public static class SdkHost
{
    [ModuleInitializer]
    internal static void Init() => Host.Resetting += Reset;

    public static void Reset()
    {
        UnityEngine.Purchasing.UnityPurchasing.HostReset();
        Facebook.Unity.FB.HostReset();
        Firebase.FirebaseApp.HostDependenciesMissing = false;
        Firebase.Analytics.FirebaseAnalytics.HostReset();
        Firebase.Messaging.FirebaseMessaging.HostReset();
        IgaworksUnityAOS.IgaworksUnityPluginAOS.HostReset();
        UniWebView.HostReset();
        BestHTTP.HTTPManager.HostReset();
        GooglePlayGames.PlayGamesPlatform.HostReset();
        GoogleMobileAds.Api.RewardBasedVideoAd.HostReset();
    }
}
