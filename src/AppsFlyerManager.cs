/*
 * Sends gameplay, scene, button, purchase and ad events to Unity Analytics through
 * UnityEngine.Analytics.CustomEvent, with one public method per event. Most methods send a fixed
 * event name with no parameters. The rest build a small dictionary at call time from the stage,
 * score, item and skin state held by the stage, gameplay and player-prefs managers, so those
 * singletons must exist when such a method runs. Callers reach the component through the lazily
 * found Instance property, and LogWhatSceneOpen picks the scene-open event by build index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class AppsFlyerManager : MonoBehaviour
{
    private static AppsFlyerManager _instance;
    /// <summary>
    /// Finds the component in the loaded scenes on first use and caches it. It returns null when no
    /// active instance exists, so callers such as TrackSceneOpen check for null before logging.
    /// </summary>
    public static AppsFlyerManager Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null. After the cached
            // instance is destroyed, the next access searches again instead of returning the dead
            // object.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AppsFlyerManager>();
            }

            return _instance;
        }
    }

    public void LogGameStart()
    {
        Analytics.CustomEvent("Game_start");
    }

    /// <summary>
    /// Reads the stage index and score at the moment of the call, so it must run while those
    /// managers still hold the finished run's values. A missing StageManager or GamePlayManager
    /// instance throws a null reference exception.
    /// </summary>
    public void LogGameOverForStoriesMode()
    {
        const string eventName = "Game_over_stories";
        var eventValue = new Dictionary<string, object>
        {
            {"stage", StageManager.Instance.StageIndex},
            {"score", GamePlayManager.Instance.Score},
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    /// <summary>
    /// The high score is read from PlayerPrefsManager as it stands at call time. Whether it already
    /// includes this run's score depends on whether that value was updated before this call.
    /// </summary>
    public void LogGameOverForEndlessMode()
    {
        const string eventName = "Game_over_endless";
        var eventValue = new Dictionary<string, object>
        {
            {"score", GamePlayManager.Instance.Score},
            {"star", GamePlayManager.Instance.Star},
            {"skull", GamePlayManager.Instance.Skull},
            {"highscore", PlayerPrefsManager.Instance.HighScore},
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    /// <summary>
    /// Maps the active scene's build index to one event: 0 main menu, 1 stories, 2 endless, 3
    /// stage, 4 shop. This depends on the scene order in the build settings, and any other index,
    /// such as 5, falls through the switch and sends nothing.
    /// </summary>
    public void LogWhatSceneOpen()
    {
        var scene = SceneManager.GetActiveScene().buildIndex;
        switch (scene)
        {
            case 0:
                LogSceneMenuOpen();
                break;
            case 1:
                LogSceneStoriesOpen();
                break;
            case 2:
                LogSceneEndlessOpen();
                break;
            case 3:
                LogSceneStageOpen();
                break;
            case 4:
                LogSceneShopOpen();
                break;
        }
    }

    private void LogSceneMenuOpen()
    {
        Analytics.CustomEvent("Scene_MainMenu_opened");
    }

    private void LogSceneStageOpen()
    {
        Analytics.CustomEvent("Scene_Stage_opened");
    }

    private void LogSceneShopOpen()
    {
        Analytics.CustomEvent("Scene_Shop_opened");
    }

    private void LogSceneStoriesOpen()
    {
        Analytics.CustomEvent("Scene_Stories_opened");
    }

    private void LogSceneEndlessOpen()
    {
        Analytics.CustomEvent("Scene_Endless_opened");
    }

    /// <summary>
    /// From here on, most methods send a fixed event with no parameters. Several event strings
    /// differ from their method names, so search by the string when tracing an event in the
    /// analytics data.
    /// </summary>
    public void LogButtonRemoveAdsPress()
    {
        Analytics.CustomEvent("Button_RemoveAds_pressed");
    }

    public void LogButtonRemoveAdsSuccess()
    {
        Analytics.CustomEvent("Button_RemoveAds_success");
    }

    public void LogButtonSettingPress()
    {
        Analytics.CustomEvent("Button_Setting_pressed");
    }

    /// <summary>
    /// The parameter key here is "Stage" with a capital, while the game-over event uses "stage".
    /// Keys are case-sensitive, so they are reported as two different parameter names.
    /// </summary>
    public void LogButtonPlayStageStories()
    {
        var eventName = "Button_Play_Stage_Stories";
        var eventValue = new Dictionary<string, object>
        {
            {"Stage", StageManager.Instance.StageIndex},
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void LogButtonStageBackToHome()
    {
        Analytics.CustomEvent("Button_stage_back_home_pressed");
    }

    /// <summary>
    /// Same payload as LogButtonPlayStageStories under a different event name. It reports whatever
    /// stage StageManager holds at the moment of the call.
    /// </summary>
    public void LogButtonPassStageStories()
    {
        var eventName = "Button_Pass_Stage_Stories";
        var eventValue = new Dictionary<string, object>
        {
            {"Stage", StageManager.Instance.StageIndex},
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void LogButtonContinuePress()
    {
        Analytics.CustomEvent("Button_continue_pressed");
    }

    public void LogButtonSkipPress()
    {
        Analytics.CustomEvent("Button_skip_pressed");
    }

    /// <summary>
    /// The press and the success are separate events, and the success one is sent as
    /// Claim_star_success.
    /// </summary>
    public void LogButtonClaimx4Press()
    {
        Analytics.CustomEvent("Button_claimx4_pressed");
    }

    public void LogClaimx4Success()
    {
        Analytics.CustomEvent("Claim_star_success");
    }

    public void LogGetItemsClaimPopupPress()
    {
        Analytics.CustomEvent("Button_get_items_pressed");
    }

    public void LogButtonReplayStoriesPress()
    {
        Analytics.CustomEvent("Button_replay_stories_pressed");
    }

    public void LogButtonReplayEndlessPress()
    {
        Analytics.CustomEvent("Button_replay_endless_pressed");
    }

    public void LogButtonBackToStageInStoriesPress()
    {
        Analytics.CustomEvent("Button_back_stage_in_stories_pressed");
    }

    public void LogShowPausePopup()
    {
        Analytics.CustomEvent("Pause_popup_showed");
    }

    public void LogButtonContinueInPause()
    {
        Analytics.CustomEvent("Button_continue_in_pause_press");
    }

    public void LogButtonReplayInPause()
    {
        Analytics.CustomEvent("Button_replay_in_pause_press");
    }

    public void LogButtonHomeInPause()
    {
        Analytics.CustomEvent("Button_back_home_in_pause_press");
    }

    /// <summary>
    /// The event recorded names the shop button in the pause popup.
    /// </summary>
    public void LogButtonShop()
    {
        Analytics.CustomEvent("Button_shop_in_pause_press");
    }

    /// <summary>
    /// Only SceneType.StoriesMode gives "Stories"; every other scene type is reported as "Endless".
    /// The same mapping is copied into each Buy...AtScene and UseItem method below, so a new mode
    /// needs every copy changed.
    /// </summary>
    public void LogBuyStretchAtScene()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "BuyStretchAtScene";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void LogBuyRestrictAtScene()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "BuyRestrictAtScene";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void LogBuyPowerAtScene()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "BuyPowerAtScene";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void LogBuySlowAtScene()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "BuySlowAtScene";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    /// <summary>
    /// The event calls this item Extend, while the method and the purchase event above say Stretch.
    /// The restrict item below is likewise reported as Shorten.
    /// </summary>
    public void UseItemStretch()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "SupportItem_Extend_used";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void UseItemRestrict()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "SupportItem_Shorten_used";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void UseItemPower()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "SupportItem_Power_used";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void UseItemSlow()
    {
        var whatScene = GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode ? "Stories" : "Endless";

        var eventName = "SupportItem_Slow_used";
        var eventValue = new Dictionary<string, object>
        {
            {"scene", whatScene}
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    /// <summary>
    /// Star-pack purchases are logged here as button successes, and the TrackIap methods near the
    /// end log them again under IAP_star_pack names. They are distinct events, and nothing here
    /// ties one to the other.
    /// </summary>
    public void LogBuy400StarsSuccess()
    {
        Analytics.CustomEvent("Button_buy_400_stars_success");
    }

    public void LogBuy800StarsSuccess()
    {
        Analytics.CustomEvent("Button_buy_800_stars_success");
    }

    public void LogBuy1800StarsSuccess()
    {
        Analytics.CustomEvent("Button_buy_1800_stars_success");
    }

    public void LogBuyStretchItemSuccess()
    {
        Analytics.CustomEvent("Button_buy_extend_item_success");
    }

    public void LogBuyRestrictItemSuccess()
    {
        Analytics.CustomEvent("Button_buy_shorten_item_success");
    }

    public void LogBuyPowerItemSuccess()
    {
        Analytics.CustomEvent("Button_buy_power_item_success");
    }

    public void LogBuySlowItemSuccess()
    {
        Analytics.CustomEvent("Button_buy_slow_item_success");
    }

    public void LogBuyNeonCharacterSuccess()
    {
        Analytics.CustomEvent("Button_buy_neon_character_success");
    }

    public void LogBuyFishCharacterSuccess()
    {
        Analytics.CustomEvent("Button_buy_fish_character_success");
    }

    public void LogBuyAlienCharacterSuccess()
    {
        Analytics.CustomEvent("Button_buy_alien_character_success");
    }

    /// <summary>
    /// Turns the stored skin index into a label: 0 Default, 1 Alien, 2 Fish, 3 Neon. Any other
    /// index leaves name as string.Empty, which is then sent. GetSkin is read again in each branch,
    /// so for index 3 it is read four times.
    /// </summary>
    public void LogCharacterUserPlay()
    {
        string name = string.Empty;
        if (PlayerPrefsManager.Instance.GetSkin == 0)
        {
            name = "Default";
        }
        else if (PlayerPrefsManager.Instance.GetSkin == 1)
        {
            name = "Alien";
        }
        else if (PlayerPrefsManager.Instance.GetSkin == 2)
        {
            name = "Fish";
        }
        else if (PlayerPrefsManager.Instance.GetSkin == 3)
        {
            name = "Neon";
        }

        var eventName = "Character_user_play";
        var eventValue = new Dictionary<string, object>
        {
            {"character", name},
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    /// <summary>
    /// The ad events come in groups per network: an interstitial view, a rewarded-video view and a
    /// rewarded-video completion. Nothing here links a view to its completion; each one is a
    /// separate call.
    /// </summary>
    public void LogAdmobInterstitialViewed()
    {
        Analytics.CustomEvent("Admob_Interstitial_viewed");
    }

    public void LogAdmobVideoRewardViewed()
    {
        Analytics.CustomEvent("Admob_videoreward_viewed");
    }

    public void LogAdmobVideoRewardCompleted()
    {
        Analytics.CustomEvent("Admob_videoreward_completed");
    }
    
    public void LogFacebookInterstitialViewed()
    {
        Analytics.CustomEvent("Facebook_Interstitial_viewed");
    }

    public void TrackVideoRewardFANViewed()
    {
        Analytics.CustomEvent("Facebook_videoreward_viewed");
    }

    public void TrackVideoRewardFANFinished()
    {
        Analytics.CustomEvent("Facebook_videoreward_completed");
    }
    
    public void TrackInterstitialAppLovinView()
    {
        Analytics.CustomEvent("Applovin_Interstitial_viewed");
    }

    public void TrackVideoRewardAppLovinViewed()
    {
        Analytics.CustomEvent("Applovin_videoreward_viewed");
    }

    public void TrackVideoRewardAppLovinFinished()
    {
        Analytics.CustomEvent("Applovin_videoreward_completed");
    }

    public void LogUnityInterstitialViewed()
    {
        Analytics.CustomEvent("Unity_Interstitial_viewed");
    }

    public void LogUnityVideoRewardViewed()
    {
        Analytics.CustomEvent("Unity_videoreward_viewed");
    }

    public void LogUnityVideoRewardCompleted()
    {
        Analytics.CustomEvent("Unity_videoreward_completed");
    }

    public void LogButtonMissionEndlessPress()
    {
        Analytics.CustomEvent("Button_mission_endless_press");
    }

    public void LogButtonMissionStoriesPress()
    {
        Analytics.CustomEvent("Button_mission_stories_press");
    }

    /// <summary>
    /// Type 0 gives Easy, 1 gives Medium, and every other value gives Hard, including negatives and
    /// values of 2 or more. For example, type 7 with mission 3 sends type "Hard" and mission 3. The
    /// mission number is passed through unchanged.
    /// </summary>
    public void LogClaimEndlessMode(int type, int mission)
    {
        var typeStr = string.Empty;
        if (type == 0)
        {
            typeStr = "Easy";
        }
        else if (type == 1)
        {
            typeStr = "Medium";
        }
        else
        {
            typeStr = "Hard";
        }

        var eventName = "User_claim_star_endless";
        var eventValue = new Dictionary<string, object>
        {
            {"type", typeStr},
            {"mission", mission},
        };
        Analytics.CustomEvent(eventName, eventValue);
    }

    public void RestorePurchaseSuccess()
    {
        Analytics.CustomEvent("Restore_purchase_success");
    }
    
    public void TrackRateGame()
    {
        Analytics.CustomEvent("Button_rate_pressed");
    }
    
    /// <summary>
    /// These two send events that are separate from LogUnityVideoRewardCompleted and
    /// LogUnityInterstitialViewed above. The same ad outcome is counted under whichever name the
    /// caller's method sends.
    /// </summary>
    public void TrackVideoRewardUnityFinished()
    {
        Analytics.CustomEvent("Ads_unity_reward_video_finished");
    }
    
    public void TrackInterstitialUnityView()
    {
        Analytics.CustomEvent("Ads_unity_interstitial_viewed");
    }
    
    public void TrackIapStars400()
    {
        Analytics.CustomEvent("IAP_star_pack_400");
    }
    
    public void TrackIapStars800()
    {
        Analytics.CustomEvent("IAP_star_pack_800");
    }
    
    public void TrackIapStars1800()
    {
        Analytics.CustomEvent("IAP_star_pack_1800");
    }
    
    public void TrackIapRemoveAds()
    {
        Analytics.CustomEvent("IAP_buy_remove_ads");
    }
} // end of class
