/*
 * Checks the sound and analytics wrappers, the ad client factory and CamSideScript, each on
 * objects parented under the base class's TestRoot so that Captured's Dispose switches them off
 * afterwards. Results are read from the printed lines, from the types the factory returns, or from
 * sprite positions after one frame.
 */
using GoogleMobileAds;
using UnityEngine;
using Xunit;

public class ServiceTests : Captured
{
    /// <summary>
    /// The new object is active under an active root, so AddComponent runs Awake at once, and
    /// getInstance is already set when this returns.
    /// </summary>
    T Add<T>(string name) where T : Component, new()
    {
        var made = new GameObject(name);
        made.transform.parent = root.transform;
        return made.AddComponent<T>();
    }

    [Fact]
    public void AudioManagerPlaysTheClipOfEachEffect()
    {
        var audio = Add<AudioManager>("Audio");
        audio.effectSource = audio.gameObject.AddComponent<AudioSource>();
        audio.uiTapClip = new AudioClip { name = "tap" };
        audio.completionClip = new AudioClip { name = "done" };

        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COMPLETION);

        Assert.Equal(new[] { "[sound] tap", "[sound] done" }, Lines());
    }

    [Fact]
    public void AdsManagerHandsTheEventNameAndValueToAnalytics()
    {
        Add<AdsManager>("Ads");

        AdsManager.getInstance.LogCustomEvent("Shop", 2f);

        Assert.Equal(new[] { "[analytics] Shop: value=2" }, Lines());
    }

    [Fact]
    public void FactoryBuildsTheAndroidClients()
    {
        Assert.IsType<GoogleMobileAds.Android.BannerClient>(GoogleMobileAdsClientFactory.BuildBannerClient());
        Assert.IsType<GoogleMobileAds.Android.InterstitialClient>(GoogleMobileAdsClientFactory.BuildInterstitialClient());
        Assert.IsType<GoogleMobileAds.Android.RewardBasedVideoAdClient>(GoogleMobileAdsClientFactory.BuildRewardBasedVideoAdClient());
    }

    [Fact]
    public void CamSideScriptPlacesItsSpriteOnAnEdgeAndACorner()
    {
        var camera = Add<Camera>("Camera");
        camera.gameObject.tag = "MainCamera";
        // With the default orthographic size of 5, aspect 1.6 makes the view 10 units high and 16
        // wide, the frame the asserted positions are measured in.
        camera.aspect = 1.6f;
        CamSideScript Place(CamSideScript.ScreenEdge edge)
        {
            var sprite = Add<SpriteRenderer>(edge.ToString());
            sprite.sprite = Resources.Load<Sprite>("placeholder");
            sprite.transform.position = new Vector3(1f, 2f);
            var script = sprite.gameObject.AddComponent<CamSideScript>();
            script.screenEdge = edge;
            script.xOffset = 0.5f;
            return script;
        }
        var right = Place(CamSideScript.ScreenEdge.RIGHT);
        var topLeft = Place(CamSideScript.ScreenEdge.TOPLEFT);

        // 1/60 s rounds to exactly one frame, which gives every enabled behaviour its Start and
        // one Update.
        Time.Pass(1f / 60f);

        Assert.Equal(8.5f, right.transform.position.x, 4);
        Assert.Equal(2f, right.transform.position.y, 4);
        Assert.Equal(-7.5f, topLeft.transform.position.x, 4);
        Assert.Equal(5.32f, topLeft.transform.position.y, 4);
    }
}
