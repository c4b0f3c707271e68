// Stand-in for the Google Mobile Ads plugin: the client interfaces and the Android clients, which stand
// for the ad service.
namespace GoogleMobileAds.Common
{
    public interface IBannerClient
    {
    }

    public interface IInterstitialClient
    {
    }

    public interface IRewardBasedVideoAdClient
    {
    }
}

namespace GoogleMobileAds.Android
{
    public class BannerClient : Common.IBannerClient
    {
    }

    public class InterstitialClient : Common.IInterstitialClient
    {
    }

    public class RewardBasedVideoAdClient : Common.IRewardBasedVideoAdClient
    {
    }
}
