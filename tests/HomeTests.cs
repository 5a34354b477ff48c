using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    private static T Field<T>(object owner, string name)
    {
        // Only non-public instance fields are found; any other name throws.
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    private static HomeScreeenUI LoadHome()
    {
        Host.LoadScene(0);
        Host.Frame();
        return Object.FindObjectOfType<HomeScreeenUI>();
    }

    private static AudioSource Music()
    {
        var audio = AudioManager.Instance;
        // The music source is the only looping one on the audio manager; Single throws if there
        // are none or several.
        return audio.GetComponents<AudioSource>().Single(s => s.loop);
    }

    private static CustomEventRecord Event(string name)
    {
        return Analytics.Events.Single(e => e.Name == name);
    }

    [Fact]
    public void LaunchKeepsOneManagersObjectAndResetsTheDeathCountOfTheLastSession()
    {
        LoadHome();
        var managers = Object.FindObjectOfType<ManagersInitializer>();
        // Loading home again must not add a second managers object; the first one survives.
        LoadHome();
        Host.Frame();

        Assert.Single(Object.FindObjectsOfType<ManagersInitializer>());
        Assert.Same(managers, Object.FindObjectOfType<ManagersInitializer>());
        Assert.Single(Object.FindObjectsOfType<PlayerPrefsManager>());

        PlayerPrefsManager.Instance.IncrementDeathCount();
        PlayerPrefsManager.Instance.IncrementDeathCount();
        Assert.Equal(2, PlayerPrefsManager.Instance.TotalDeaths);

        // Resetting but keeping the saved file stands for a restart. The reset drops scene
        // registrations, so home must be registered again.
        Host.Reset(Host.PrefsFile);
        Host.RegisterScene(0, Fixtures.Home, "Home");
        LoadHome();

        // A fresh launch clears the death count saved in the last session.
        Assert.Equal(0, PlayerPrefsManager.Instance.TotalDeaths);
    }

    [Fact]
    public void HomeShowsNewPlayerStarsFadesInSettingsAndRecordsTheSceneOpen()
    {
        var home = LoadHome();
        var settings = Field<CanvasGroup>(home, "_settingCanvasGroup");

        Assert.Equal("500", Field<Text>(home, "_starData").text);
        Assert.Equal(0f, settings.alpha);
        Assert.False(settings.interactable);
        Assert.Single(Analytics.Events, e => e.Name == "Scene_MainMenu_opened");

        Field<Button>(home, "_settingButton").onClick.Invoke();
        // After 5 frames the fade is part way and the panel still refuses input. By 15 frames it
        // is fully shown and interactable.
        Host.Frame(5);
        Assert.InRange(settings.alpha, 0.1f, 0.9f);
        Assert.False(settings.interactable);
        Host.Frame(10);

        Assert.Equal(1f, settings.alpha, 3);
        Assert.True(settings.interactable);
        Assert.True(settings.blocksRaycasts);
        Assert.Single(Analytics.Events, e => e.Name == "Button_Setting_pressed");
    }

    [Fact]
    public void MenuMusicPlaysAfterAMenuLoadAndGameplayMusicInTheStoryScene()
    {
        LoadHome();
        Assert.Equal("menu", Music().clip.name);
        Assert.True(Music().isPlaying);

        Host.LoadScene(1);
        Host.Frame();
        Assert.Equal("gameplay", Music().clip.name);
        Assert.True(Music().isPlaying);
    }

    [Fact]
    public void ToggleAudioSavesTheSettingSwapsTheIconsAndFollowsWithTheMusic()
    {
        LoadHome();
        var audioUi = Object.FindObjectOfType<AudioUI>();
        var on = Field<Transform>(audioUi, "EnabledIcon").gameObject;
        var off = Field<Transform>(audioUi, "DisabledIcon").gameObject;
        Assert.True(on.activeSelf);
        Assert.False(off.activeSelf);

        audioUi.ToggleAudio();

        Assert.False(PlayerPrefsManager.Instance.AudioEnabled);
        Assert.False(on.activeSelf);
        Assert.True(off.activeSelf);
        Assert.False(Music().isPlaying);
        // Toggling audio gives one buzz of 100.
        Assert.Equal(new long[] { 100 }, DeviceVibration.Buzzes);

        audioUi.ToggleAudio();

        Assert.True(PlayerPrefsManager.Instance.AudioEnabled);
        Assert.True(on.activeSelf);
        Assert.True(Music().isPlaying);
        Assert.Equal("menu", Music().clip.name);
    }

    [Fact]
    public void ToggleVibrationSavesTheSettingAndBuzzesOnlyWhenVibrationWasOn()
    {
        LoadHome();
        var vibrationUi = Object.FindObjectOfType<VibrationUI>();
        var on = Field<Transform>(vibrationUi, "EnabledIcon").gameObject;
        var off = Field<Transform>(vibrationUi, "DisabledIcon").gameObject;

        vibrationUi.ToggleVibration();

        Assert.False(PlayerPrefsManager.Instance.VibrationEnabled);
        Assert.False(on.activeSelf);
        Assert.True(off.activeSelf);
        // Turning vibration off still buzzes once, with the setting as it was.
        Assert.Equal(new long[] { 100 }, DeviceVibration.Buzzes);

        vibrationUi.ToggleVibration();

        Assert.True(PlayerPrefsManager.Instance.VibrationEnabled);
        Assert.True(on.activeSelf);
        Assert.False(off.activeSelf);
        // Turning vibration back on adds no buzz, so the single buzz is still the only one.
        Assert.Single(DeviceVibration.Buzzes);
    }

    [Fact]
    public void RateOpensTheStorePageAndRecordsTheEvent()
    {
        LoadHome();

        Object.FindObjectOfType<RateManager>().RateButton.onClick.Invoke();

        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.spinner" }, Host.OpenedUrls);
        Assert.Single(Analytics.Events, e => e.Name == "Button_rate_pressed");
    }

    [Fact]
    public void PauseItemUseAndStoryGameOverRecordTheirEventsWithTheirValues()
    {
        LoadHome();
        // This stage index is what the story game-over event reports.
        StageManager.Instance.StageIndex = 2;
        Host.LoadScene(1);
        Host.Frame();

        var pause = Object.FindObjectOfType<PauseManager>();
        Field<Button>(pause, "_pauseButton").onClick.Invoke();
        Assert.NotNull(Event("Pause_popup_showed"));
        Field<Button>(pause, "_resumeButton").onClick.Invoke();
        Assert.NotNull(Event("Button_continue_in_pause_press"));

        Field<Button>(Object.FindObjectOfType<ItemsManager>(), "_stretchButton").onClick.Invoke();
        Assert.Equal("Stories", Event("SupportItem_Extend_used").Values["scene"]);

        GamePlayManager.Instance.IncrementScore(30);
        GamePlayManager.Instance.GameOver();
        // One second lets the game-over event be recorded.
        Host.Seconds(1f);

        var gameOver = Event("Game_over_stories");
        Assert.Equal(2, gameOver.Values["stage"]);
        Assert.Equal(30, gameOver.Values["score"]);
    }

    [Fact]
    public void SavedValuesAreReadBackAfterARestart()
    {
        LoadHome();
        var prefs = PlayerPrefsManager.Instance;
        // 500 starting stars less 120 leave 380. Each item starts with two, so one subtraction
        // leaves 1 and one addition makes 3.
        prefs.SubtractAmountStarToData(120);
        prefs.SubtractRestrict();
        prefs.AddPower();
        prefs.SubtractSlow();
        prefs.SubtractStretch();
        prefs.SetAudioStatus(false);
        prefs.SetMaximumStagePassed(7);
        prefs.SetStageMissionComplete(7, 2);
        prefs.SetRemoveAdsBought();
        prefs.SetSkin(2);
        prefs.SetHighScore(340);
        prefs.SetScrollBarPosition(0.25f);

        Host.Reset(Host.PrefsFile);
        Host.RegisterScene(0, Fixtures.Home, "Home");
        var home = LoadHome();
        prefs = PlayerPrefsManager.Instance;

        Assert.Equal("380", Field<Text>(home, "_starData").text);
        Assert.False(Field<Button>(home, "_removeAds").gameObject.activeSelf);
        Assert.False(Music().isPlaying);
        Assert.Equal(1, prefs.RestrictCount);
        Assert.Equal(3, prefs.PowerCount);
        Assert.Equal(1, prefs.SlowCount);
        Assert.Equal(1, prefs.StretchCount);
        Assert.False(prefs.AudioEnabled);
        Assert.True(prefs.GetStagePass(7));
        // Only stages up to the saved maximum count as passed.
        Assert.False(prefs.GetStagePass(8));
        Assert.True(prefs.GetStageMissionComplete(7, 2));
        Assert.False(prefs.GetStageMissionComplete(7, 1));
        Assert.Equal(2, prefs.GetSkin);
        Assert.Equal(340, prefs.HighScore);
        Assert.Equal(0.25f, prefs.LastScrollBarPosition);
    }
}
