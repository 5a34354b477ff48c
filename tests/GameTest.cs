using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh player with a clean saved store and the five scenes registered; it fails on
/// any error the game logs.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        UnityEngine.Analytics.Analytics.Reset();
        UnityEngine.Purchasing.FakeStore.Reset();
        UnityEngine.Monetization.Monetization.Reset();
        GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        AppLovin.Reset();
        DeviceVibration.Reset();
        Host.RegisterScene(0, Fixtures.Home, "Home");
        Host.RegisterScene(1, () => Fixtures.Round(SceneType.StoriesMode), "Stories");
        Host.RegisterScene(2, Fixtures.Endless, "Endless");
        Host.RegisterScene(3, Fixtures.StageMap, "Stage");
        Host.RegisterScene(4, Fixtures.Shop, "Shop");
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Errors);
    }
}
