/*
 * Drives whole rounds and the home scene and checks what the ad offers on the game-over screen do
 * to score, stars, items, panels and analytics events, and when each ad network preloads its ads.
 * Round tests load scene 1, stop the spawners, then end the round by placing a skull or take a
 * star by placing one against ball end A. They then press game-over buttons read by reflection
 * from private fields of ShowGameOver. Network tests load scene 0, pick an AdsType, let time pass
 * and read each network's own loaded flag through InterstitialLoaded and VideoLoaded. Every check
 * goes through singleton Instance properties, so each test starts by loading a scene.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Finds an instance field, public or not, by its exact name on the target's runtime type and
    /// casts its value to T. A misspelt name makes GetField return null, so GetValue throws
    /// NullReferenceException. A wrong T throws InvalidCastException.
    /// </summary>
    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>
    /// Reads one of the game-over screen's Button fields by name. Its onClick, interactable and
    /// parent's activeSelf are what the tests press and check.
    /// </summary>
    private static Button Over(string name)
    {
        return Field<Button>(ShowGameOver.Instance, name);
    }

    /// <summary>
    /// A group's alpha reads 1 when its panel is shown and 0 when hidden, as the asserts use it.
    /// </summary>
    private static float Alpha(string group)
    {
        return Field<CanvasGroup>(ShowGameOver.Instance, group).alpha;
    }

    /// <summary>
    /// True if any analytics event with this exact name was recorded.
    /// </summary>
    private static bool Tracked(string name)
    {
        return Analytics.Events.Any(e => e.Name == name);
    }

    /// <summary>
    /// Sums the four support-item counts. With no reward granted the tests expect 8, and after a
    /// paid get-item video they expect 9.
    /// </summary>
    private static int ItemTotal()
    {
        var prefs = PlayerPrefsManager.Instance;
        return prefs.StretchCount + prefs.RestrictCount + prefs.PowerCount + prefs.SlowCount;
    }

    /// <summary>
    /// Runs the frame that loads a scene; in a round the spawners are stopped so only the test's
    /// pickups reach the dots.
    /// </summary>
    private static void Loaded()
    {
        // The first frame lets the loaded scene's objects start. Spawning is switched off only
        // after that, because FindObjectsOfType returns only the spawners that exist by then.
        Host.Frame();
        foreach (var spawner in Object.FindObjectsOfType<Spawner>())
        {
            spawner.Spawning = false;
        }
        Host.Frame();
    }

    /// <summary>
    /// Puts a pickup against the outer side of ball end A, clear of the link.
    /// </summary>
    private static void Touch(GameObject prefab)
    {
        // The pickup goes 0.4 units beyond A, on the line from B through A. With A at (1,0,0) and
        // B at (-1,0,0) it lands at (1.4,0,0), touching A but not the link between the ends.
        Vector3 a = PlayerConfig.Instance.SpriteA.transform.position;
        Vector3 b = PlayerConfig.Instance.SpriteB.transform.position;
        Object.Instantiate(prefab).transform.position = a + (a - b).normalized * 0.4f;
        // Two frames pass before the caller asserts, so the pickup's effect has been handled.
        Host.Frame(2);
    }

    private static void TakeStar()
    {
        Touch(Scenes.Pickup("Star", typeof(Star), typeof(DestroyStar)));
    }

    /// <summary>
    /// A skull on a ball end without power ends the round; the game-over panel is up 2 s later.
    /// </summary>
    private static void Die()
    {
        Touch(Scenes.Pickup("Skull", typeof(Animator), typeof(Skull), typeof(DestroySkull)));
        // Half a second more than the panel's 2 s delay, so the game-over group is fully up when
        // the caller checks it.
        Host.Seconds(2.5f);
    }

    /// <summary>
    /// What the FAN SDK calls when a rewarded video fails, on the ad the game holds now.
    /// </summary>
    private static void FanVideoFails()
    {
        // Calls the failure callback on the rewarded ad object that FBRewardVideo holds now, so
        // the game's own handler for a failed video runs.
        Field<AudienceNetwork.RewardedVideoAd>(FBRewardVideo.Instance, "rewardedVideoAd").RewardedVideoAdDidFail();
    }

    private static void StartRound()
    {
        Host.LoadScene(1);
        Loaded();
    }

    [Fact]
    public void SecondGameOverOffersContinueAndItsVideoReloadsTheRoundKeepingTheScore()
    {
        // In the first round of a session the continue offer stays hidden after the first death,
        // so this round is replayed through claim and replay.
        StartRound();
        Die();
        Assert.Equal(1f, Alpha("_gameOverGroup"));
        Assert.False(Over("_continueButton").transform.parent.gameObject.activeSelf);
        Over("_claimButton").onClick.Invoke();
        Assert.Equal(1f, Alpha("_claimGroup"));
        Over("_replayButton").onClick.Invoke();
        Loaded();

        TakeStar();
        // One star is worth 30 points, and the continue video must carry exactly that score into
        // the reloaded round.
        Assert.Equal(30, GamePlayManager.Instance.Score);
        Die();
        Assert.True(Over("_continueButton").transform.parent.gameObject.activeSelf);
        Over("_continueButton").onClick.Invoke();
        // Pressing continue both shows the FAN video and, as the next asserts show, reloads scene
        // 1 with the score kept and the rotator no longer in the Over state.
        Assert.True(Tracked("Facebook_videoreward_viewed"));
        Loaded();

        Assert.Equal(30, GamePlayManager.Instance.Score);
        Assert.Equal(0f, Alpha("_gameOverGroup"));
        Assert.NotEqual(RotatorState.Over, PlayerConfig.Instance.RotatorState);
    }

    [Fact]
    public void WithoutInternetNoVideoIsOfferedThoughOneIsReady()
    {
        // Set before the round starts, so every readiness check in this test runs with no network
        // reachable.
        Host.InternetReachability = NetworkReachability.NotReachable;
        StartRound();
        TakeStar();
        Die();
        // Lets the 18 s video preload run. IsReady then proves an ad is loaded, and the buttons
        // must still be disabled because of reachability alone.
        Host.Seconds(16f);
        Assert.True(FBRewardVideo.Instance.IsReady());
        Over("_claimButton").onClick.Invoke();
        Assert.False(Over("_claimx4ButtonByVideo").interactable);
        Assert.False(Over("_getItemButtonByVideo").interactable);

        Over("_replayButton").onClick.Invoke();
        Loaded();
        Die();
        // On the second death, which would normally offer continue, the test expects the continue
        // option to stay hidden while offline.
        Assert.False(Over("_continueButton").transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void ClaimX4AndGetItemVideosGrantTheirRewards()
    {
        StartRound();
        TakeStar();
        Die();
        // The video preload at 18 s has run.
        Host.Seconds(16f);
        Over("_claimButton").onClick.Invoke();
        Assert.True(Over("_claimx4ButtonByVideo").interactable);
        Assert.True(Over("_getItemButtonByVideo").interactable);

        Over("_claimx4ButtonByVideo").onClick.Invoke();
        // One star taken in the round, claimed four times over, gives 504, and the star text shows
        // 4.
        Assert.Equal(504, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal("4", Field<Text>(Field<HandleStar>(ShowGameOver.Instance, "_handleStarClaim"), "_starText").text);
        // The x4 button is disabled after use, so the reward can't be claimed twice in one game
        // over.
        Assert.False(Over("_claimx4ButtonByVideo").interactable);
        Assert.True(Tracked("Claim_star_success"));

        // The next round's game over loads the next video (the one shown is disposed on close).
        Over("_replayButton").onClick.Invoke();
        Loaded();
        TakeStar();
        Die();
        Over("_claimButton").onClick.Invoke();
        Assert.True(Over("_getItemButtonByVideo").interactable);
        Over("_getItemButtonByVideo").onClick.Invoke();
        // The next round's star plus the get-item reward leave the count at 506, and the item
        // total rises from 8 to 9.
        Assert.Equal(506, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal(1f, Alpha("_getItemGroup"));
        Assert.Equal(9, ItemTotal());
    }

    [Fact]
    public void FailedVideosTakeEachOffersFailPath()
    {
        StartRound();
        // FAN serves nothing here; each offer's video then fails as the SDK reports it.
        FBRewardVideo.Instance.Testing = false;
        TakeStar();
        Die();
        Over("_continueButton").onClick.Invoke();
        FanVideoFails();
        // The failed continue still banks the round's one star, 501, clears LastScore and reloads
        // the round with score 0.
        Assert.Equal(501, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal(0, PlayerPrefsManager.Instance.LastScore);
        Loaded();
        Assert.Equal(0, GamePlayManager.Instance.Score);

        TakeStar();
        Die();
        Over("_claimButton").onClick.Invoke();
        Over("_claimx4ButtonByVideo").onClick.Invoke();
        FanVideoFails();
        // A failed x4 video leaves the stars at 501, keeps the claim panel up and disables the x4
        // button.
        Assert.Equal(501, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal(1f, Alpha("_claimGroup"));
        Assert.False(Over("_claimx4ButtonByVideo").interactable);

        Over("_getItemButtonByVideo").onClick.Invoke();
        FanVideoFails();
        // A failed get-item video banks the round's one star as 502, hides the item panel and
        // grants no item, so the total stays 8.
        Assert.Equal(502, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal(0f, Alpha("_getItemGroup"));
        Assert.False(Over("_getItemButtonByVideo").interactable);
        Assert.Equal(8, ItemTotal());
    }

    [Fact]
    public void SkipAtTheDeathCountShowsTheInterstitialThenTheClaimPopupWithATip()
    {
        StartRound();
        // One death is counted up front. This round's death makes two, and the next round's makes
        // three.
        PlayerPrefsManager.Instance.IncrementDeathCount();
        Die();
        // The interstitial preload at 15 s has run; two deaths are below the count of three.
        Host.Seconds(13f);
        Over("_claimButton").onClick.Invoke();
        // Two deaths are below the count, so skipping opens the claim panel without an
        // interstitial.
        Assert.False(Tracked("Facebook_Interstitial_viewed"));
        Assert.Equal(1f, Alpha("_claimGroup"));
        Over("_replayButton").onClick.Invoke();
        Loaded();

        Die();
        Over("_claimButton").onClick.Invoke();
        Assert.True(Tracked("Facebook_Interstitial_viewed"));
        // At the third death the interstitial is shown, the death count resets to 0, the game-over
        // panel is hidden and the claim panel opens with one of the tips text entries.
        Assert.Equal(0, PlayerPrefsManager.Instance.TotalDeaths);
        Assert.Equal(0f, Alpha("_gameOverGroup"));
        Assert.Equal(1f, Alpha("_claimGroup"));
        Assert.Contains(Field<Text>(TipsController.Instance, "_tipsText").text, Field<string[]>(TipsController.Instance, "_tips"));
    }

    [Fact]
    public void WithAdsRemovedSkipNeverShowsAnInterstitialAndOpensTheClaimPopup()
    {
        StartRound();
        // Ads are marked removed before the deaths, so the count of three is reached on the first
        // loop pass and passed on the second.
        PlayerPrefsManager.Instance.SetRemoveAdsBought();
        PlayerPrefsManager.Instance.IncrementDeathCount();
        PlayerPrefsManager.Instance.IncrementDeathCount();
        // The first skip's readiness check loads an interstitial; the second skip finds it ready.
        for (int round = 0; round < 2; round++)
        {
            Die();
            Over("_claimButton").onClick.Invoke();
            Assert.Equal(1f, Alpha("_claimGroup"));
            Over("_replayButton").onClick.Invoke();
            Loaded();
        }
        Assert.False(Tracked("Facebook_Interstitial_viewed"));
    }

    [Fact]
    public void ClaimPopupReplaysGoesHomeAndBackToTheStageMap()
    {
        StartRound();
        TakeStar();
        Die();
        Over("_claimButton").onClick.Invoke();
        // A fresh ClaimManager is created for each call, so these checks depend only on the
        // singletons, not on a ClaimManager in the scene.
        new GameObject("Claim").AddComponent<ClaimManager>().Replay();
        Loaded();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Replaying from the claim popup still banks the star, 501, and resets the round's score
        // and star count to 0.
        Assert.Equal(501, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal(0, GamePlayManager.Instance.Score);
        Assert.Equal(0, GamePlayManager.Instance.Star);

        TakeStar();
        Die();
        Over("_claimButton").onClick.Invoke();
        new GameObject("Claim").AddComponent<ClaimManager>().BackToHome();
        Loaded();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The second round's star is banked as well, 502, when going home to scene 0, and the menu
        // music clip is set.
        Assert.Equal(502, PlayerPrefsManager.Instance.GetStarData);
        var music = Field<AudioSource>(AudioManager.Instance, "_backgroundMusicSource");
        Assert.Same(AudioManager.Instance.BackgroundMenu, music.clip);

        Host.LoadScene(1);
        Loaded();
        Die();
        Over("_claimButton").onClick.Invoke();
        new GameObject("Claim").AddComponent<ClaimManager>().BackToStage();
        Loaded();
        // Going back to the stage map loads scene 3. The menu clip stays assigned and is playing.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(AudioManager.Instance.BackgroundMenu, music.clip);
        Assert.True(music.isPlaying);
    }

    /// <summary>
    /// Each network's own flag for a loaded interstitial. Combined types such as Unity_FAN_Admob
    /// fall to the AdMob branch.
    /// </summary>
    private static bool InterstitialLoaded(AdsType network)
    {
        switch (network)
        {
            case AdsType.OnlyFAN:
                return Field<bool>(FBInterstitial.Instance, "isLoaded");
            case AdsType.OnlyUnity:
                return Monetization.IsReady("interstitialVideo");
            case AdsType.OnlyApplovin:
                return AppLovin.HasPreloadedInterstitial();
            default:
                // AdMob's interstitial field is null until a load is requested, hence the null
                // check.
                var ad = Field<GoogleMobileAds.Api.InterstitialAd>(AdmobManager.Instance, "_interstitial");
                return ad != null && ad.IsLoaded();
        }
    }

    /// <summary>
    /// Each network's own flag for a loaded rewarded video. Combined types fall to the AdMob
    /// branch.
    /// </summary>
    private static bool VideoLoaded(AdsType network)
    {
        switch (network)
        {
            case AdsType.OnlyFAN:
                return Field<bool>(FBRewardVideo.Instance, "isLoaded");
            case AdsType.OnlyUnity:
                return Monetization.IsReady("rewardedVideo");
            case AdsType.OnlyApplovin:
                return AppLovin.IsIncentInterstitialReady();
            default:
                return GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded();
        }
    }

    [Theory]
    [InlineData(AdsType.OnlyFAN, "Facebook_Interstitial_viewed", "Facebook_videoreward_viewed")]
    [InlineData(AdsType.OnlyUnity, "Ads_unity_interstitial_viewed", "Ads_unity_reward_video_finished")]
    [InlineData(AdsType.OnlyApplovin, "Applovin_Interstitial_viewed", "Applovin_videoreward_viewed")]
    [InlineData(AdsType.OnlyAdmob, "Admob_Interstitial_viewed", "Admob_videoreward_viewed")]
    public void OneNetworkPreloadsAtFifteenAndEighteenSecondsAndShowsItsAds(AdsType type, string interstitialEvent, string videoEvent)
    {
        Host.LoadScene(0);
        AdsMediation.Instance.AdsType = type;
        // At 14.9 s the 15 s interstitial preload hasn't run yet, and at 15.1 s it has.
        Host.Seconds(14.9f);
        Assert.False(InterstitialLoaded(type));
        Host.Seconds(0.2f);
        Assert.True(InterstitialLoaded(type));
        // Unity's one Initialize serves both of its placements.
        Assert.Equal(type == AdsType.OnlyUnity, VideoLoaded(type));
        // At 18.1 s the video preload has run too, and the mediation's own readiness checks agree
        // with the network flags.
        Host.Seconds(3f);
        Assert.True(VideoLoaded(type));
        Assert.True(AdsMediation.Instance.IsInterstitialReady());
        Assert.True(AdsMediation.Instance.IsRewardVideoReady());

        AdsMediation.Instance.ShowInterstitialAds();
        Assert.True(Tracked(interstitialEvent));
        AdsMediation.Instance.VideoMediation();
        Assert.True(Tracked(videoEvent));
    }

    [Fact]
    public void AFanVideoWatchedToTheEndLeavesTheNextOneReadyToPay()
    {
        Host.LoadScene(0);
        Host.Seconds(18.1f);
        // What the FAN SDK calls, in its order, once the ad the game holds has been watched.
        var watched = Field<AudienceNetwork.RewardedVideoAd>(FBRewardVideo.Instance, "rewardedVideoAd");
        // Success, then close, is the order the game's handlers see. The second VideoMediation
        // call must find a new ad loaded and pay again, which makes two completed events.
        watched.RewardedVideoAdDidSucceed();
        watched.RewardedVideoAdDidClose();
        AdsMediation.Instance.VideoMediation();
        Assert.Equal(2, Analytics.Events.Count(e => e.Name == "Facebook_videoreward_completed"));
    }

    [Fact]
    public void AppLovinOutOfTestModeAsksForNoTestAds()
    {
        Host.LoadScene(0);
        AdsMediation.Instance.AdsType = AdsType.OnlyApplovin;
        ApplovinListener.Instance.TestMode = false;
        Host.Seconds(18.1f);
        // With test mode off, AppLovin is expected to load neither ad by 18.1 s.
        Assert.False(InterstitialLoaded(AdsType.OnlyApplovin) || VideoLoaded(AdsType.OnlyApplovin));
    }

    [Fact]
    public void AppLovinVideoAfterOneApprovedByThePrimaryEventStillPays()
    {
        Host.LoadScene(0);
        AdsMediation.Instance.AdsType = AdsType.OnlyApplovin;
        Host.Seconds(18.1f);
        // SendMessage delivers the "REWARDAPPROVED" event string to the listener's handler, as the
        // AppLovin plugin would. The video shown next must still be paid, which makes two
        // completed events.
        ApplovinListener.Instance.gameObject.SendMessage("onAppLovinEventReceived", "REWARDAPPROVED");
        AdsMediation.Instance.VideoMediation();
        Assert.Equal(2, Analytics.Events.Count(e => e.Name == "Applovin_videoreward_completed"));
    }

    [Fact]
    public void RemovedAdsDropTheInterstitialPreloadButNotTheVideo()
    {
        Host.LoadScene(0);
        PlayerPrefsManager.Instance.SetRemoveAdsBought();
        Host.Seconds(18.1f);
        // The FAN branch is checked because FAN is the network in use when no AdsType is set in
        // this test.
        Assert.False(InterstitialLoaded(AdsType.OnlyFAN));
        Assert.True(VideoLoaded(AdsType.OnlyFAN));
    }

    [Fact]
    public void UnityFanAdmobShowsFromTheFirstReadyNetworkInThatOrder()
    {
        Host.LoadScene(0);
        AdsMediation.Instance.AdsType = AdsType.Unity_FAN_Admob;
        Host.Seconds(18.1f);
        AdsMediation.Instance.VideoMediation();
        AdsMediation.Instance.ShowInterstitialAds();
        Assert.True(Tracked("Ads_unity_reward_video_finished"));
        Assert.True(Tracked("Ads_unity_interstitial_viewed"));
        Assert.False(Tracked("Facebook_videoreward_viewed"));
        Assert.False(Tracked("Facebook_Interstitial_viewed"));

        // Unity stops serving; FAN's next loads fail once its ads are used.
        RewardAdsUnity.Instance.TestMode = false;
        InterstitialAdsUnity.Instance.TestMode = false;
        // Requested again with test mode off, so Unity has no video ready for the next mediation
        // call.
        RewardAdsUnity.Instance.RequestVideoAds();
        FBRewardVideo.Instance.Testing = false;
        FBInterstitial.Instance.Testing = false;
        AdsMediation.Instance.VideoMediation();
        AdsMediation.Instance.ShowInterstitialAds();
        Assert.True(Tracked("Facebook_videoreward_viewed"));
        Assert.True(Tracked("Facebook_Interstitial_viewed"));
        Assert.False(Tracked("Admob_videoreward_viewed"));

        // FAN's ads were used and its reloads now fail, so the third pair of calls falls through
        // to AdMob.
        AdsMediation.Instance.VideoMediation();
        AdsMediation.Instance.ShowInterstitialAds();
        Assert.True(Tracked("Admob_videoreward_viewed"));
        Assert.True(Tracked("Admob_Interstitial_viewed"));
    }
}
