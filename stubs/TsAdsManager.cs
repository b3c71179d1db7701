// Stand-in for the ad service: no ads are fetched or shown here. Each call writes an `ad` trace
// line that says which call was made, and does nothing more.
using UnityEngine;

public static class TsAdsManager
{
    public static void InitializeAdmobInterstitial() => Engine.Trace("ad admob interstitial set up");

    public static void ShowAdmobInterstitial() => Engine.Trace("ad admob interstitial shown");

    public static void ShowUnityAd() => Engine.Trace("ad unity video shown");
}
