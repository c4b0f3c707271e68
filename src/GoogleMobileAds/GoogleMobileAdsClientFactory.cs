using UnityEngine;

using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
    internal class GoogleMobileAdsClientFactory
    {
        internal static IBannerClient BuildBannerClient()
        {
            #if UNITY_ANDROID
            return new GoogleMobileAds.Android.BannerClient();
            #else
                return null;
            #endif
        }

        internal static IInterstitialClient BuildInterstitialClient()
        {
            #if UNITY_ANDROID
            return new GoogleMobileAds.Android.InterstitialClient();
            #else
                        return null;
            #endif
        }

        internal static IRewardBasedVideoAdClient BuildRewardBasedVideoAdClient()
        {
            #if UNITY_ANDROID
            return new GoogleMobileAds.Android.RewardBasedVideoAdClient();
            #else
                        return null;
            #endif
        }
    }
}
