// Stand-in for the ads, billing and leaderboard plug-in's interstitial ads (UM_AdManager): no ad
// network is reached; a shown interstitial is printed.
using System;
using UnityEngine;

public static class UM_AdManager
{
    public static Action OnInterstitialLoaded;
    public static Action OnInterstitialLoadFail;
    public static Action OnInterstitialClosed;

    public static bool IsInited { get; private set; }

    public static void Init()
    {
        IsInited = true;
    }

    public static void LoadInterstitialAd()
    {
        if (OnInterstitialLoaded != null)
            OnInterstitialLoaded();
    }

    public static void ShowInterstitialAd()
    {
        Debug.Log("Interstitial ad shown");
        if (OnInterstitialClosed != null)
            OnInterstitialClosed();
    }
}
