using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ItemsTests : GameTest
{
    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    private static Button ItemButton(string name)
    {
        return Field<Button>(ItemsManager.Instance, name);
    }

    private static Button PauseButton(string name)
    {
        return Field<Button>(PauseManager.Instance, name);
    }

    /// <summary>
    /// Builds the story round with its spawners stopped; the caller runs the first frame.
    /// </summary>
    private static void LoadRound()
    {
        // Spawners are stopped before the first frame, so nothing spawns at all.
        Host.LoadScene(1);
        foreach (var spawner in Object.FindObjectsOfType<Spawner>())
        {
            spawner.Spawning = false;
        }
    }

    private static float DotSeparation()
    {
        return Vector3.Distance(PlayerConfig.Instance.SpriteA.transform.position, PlayerConfig.Instance.SpriteB.transform.position);
    }

    private static bool Tracked(string name)
    {
        return Analytics.Events.Any(e => e.Name == name);
    }

    [Fact]
    public void StretchUsesOneStockLengthensTheLinkAndRestoresItAfterItsTime()
    {
        LoadRound();
        Host.Frame(5);
        var prefs = PlayerPrefsManager.Instance;
        // Before any item, the dots sit at the scene's normal distance.
        Assert.Equal(Scenes.Distance, DotSeparation(), 2);

        ItemButton("_stretchButton").onClick.Invoke();
        Assert.Equal(1, prefs.StretchCount);
        Assert.Equal("1", ItemsManager.Instance.StretchValue.text);
        Assert.Equal(2.5f, PlayerConfig.Instance.Distance);
        // The button stays disabled while its effect runs.
        Assert.False(ItemButton("_stretchButton").enabled);
        Assert.True(Tracked("SupportItem_Extend_used"));

        // Restrict is refused while a stretch runs.
        ItemButton("_restrictButton").onClick.Invoke();
        Assert.Equal(2, prefs.RestrictCount);

        // One second is enough for the dots to move out to the stretched 2.5.
        Host.Seconds(1f);
        Assert.Equal(2.5f, DotSeparation(), 2);

        // By 5.5 s the stretch has ended. The distance is back to normal and the used stock is not
        // returned.
        Host.Seconds(4.5f);
        Assert.Equal(Scenes.Distance, PlayerConfig.Instance.Distance);
        Assert.Equal(Scenes.Distance, DotSeparation(), 2);
        Assert.True(ItemButton("_stretchButton").enabled);
        Assert.True(ItemButton("_restrictButton").enabled);
        Assert.Equal(1, prefs.StretchCount);
    }

    [Fact]
    public void PowerLastsEightSeconds()
    {
        LoadRound();
        Host.Frame();
        var prefs = PlayerPrefsManager.Instance;

        ItemButton("_powerButton").onClick.Invoke();
        Assert.True(prefs.Power);
        Assert.Equal(1, prefs.PowerCount);
        Assert.Equal("1", ItemsManager.Instance.PowerValue.text);
        Assert.False(ItemButton("_powerButton").enabled);

        // Power lasts eight seconds, yet its button is enabled again before that, at 7.9 s.
        Host.Seconds(7.9f);
        Assert.True(prefs.Power);
        Assert.True(ItemButton("_powerButton").enabled);

        Host.Seconds(0.2f);
        Assert.False(prefs.Power);
    }

    [Fact]
    public void SlowHalvesTimeScaleThenRestoresIt()
    {
        LoadRound();
        Host.Frame();

        ItemButton("_slowButton").onClick.Invoke();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(1, PlayerPrefsManager.Instance.SlowCount);
        Assert.Equal("1", ItemsManager.Instance.SlowValue.text);

        // 5 s of scaled time at half speed: about 10 s of play.
        Host.Seconds(9.9f);
        Assert.Equal(0.5f, Time.timeScale);
        Host.Seconds(0.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ItemButton("_slowButton").enabled);
    }

    [Fact]
    public void ItemButtonsStayLockedWhenAnEffectEndsAfterTheRoundIsOver()
    {
        LoadRound();
        Host.Frame();
        ItemButton("_stretchButton").onClick.Invoke();
        ItemButton("_slowButton").onClick.Invoke();
        var a = PlayerConfig.Instance.SpriteA.transform.position;
        var b = PlayerConfig.Instance.SpriteB.transform.position;
        // Placed 0.4 beyond dot A, away from dot B, the enemy strikes dot A and ends the round.
        Object.Instantiate(Scenes.Pickup("Enemy", typeof(EnemyCoinDestroy)), a + (a - b).normalized * 0.4f, Quaternion.identity);
        Host.Frame();
        Assert.Equal(RotatorState.Over, PlayerConfig.Instance.RotatorState);

        // Both effects end after the round is over. Time scale returns to 1, but the item buttons
        // stay locked.
        Host.Seconds(6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ItemButton("_stretchButton").enabled);
        Assert.False(ItemButton("_restrictButton").enabled);
        Assert.False(ItemButton("_slowButton").enabled);
    }

    [Fact]
    public void ItemsWithNoneLeftAreBoughtForStars()
    {
        LoadRound();
        var prefs = PlayerPrefsManager.Instance;
        // Two subtractions empty stretch and restrict; power and slow are set to 0 directly.
        prefs.SubtractStretch();
        prefs.SubtractStretch();
        prefs.SubtractRestrict();
        prefs.SubtractRestrict();
        prefs.SetPowerCount(0);
        prefs.SetSlowCount(0);
        // 360 stars pay for all four: 60 for stretch, 60 for restrict, 120 for power and 120 for
        // slow.
        prefs.SetStarData(360);
        Host.Frame();
        Assert.Equal("+", ItemsManager.Instance.StretchValue.text);
        // Child 1 of an item button is the buy marker, shown only when none are left.
        Assert.True(ItemButton("_stretchButton").transform.GetChild(1).gameObject.activeSelf);

        ItemButton("_stretchButton").onClick.Invoke();
        Assert.Equal(300, prefs.GetStarData);
        Assert.Equal(1, prefs.StretchCount);
        Assert.Equal(1, prefs.GetBuyStretch());
        Assert.Equal("1", ItemsManager.Instance.StretchValue.text);
        Assert.False(ItemButton("_stretchButton").transform.GetChild(1).gameObject.activeSelf);
        // Buying only adds stock; the item is not used, so the distance stays normal.
        Assert.Equal(Scenes.Distance, PlayerConfig.Instance.Distance);

        ItemButton("_restrictButton").onClick.Invoke();
        Assert.Equal(240, prefs.GetStarData);
        Assert.Equal(1, prefs.RestrictCount);
        Assert.Equal(1, prefs.GetBuyRestrict());

        ItemButton("_powerButton").onClick.Invoke();
        Assert.Equal(120, prefs.GetStarData);
        Assert.Equal(1, prefs.PowerCount);
        Assert.Equal(1, prefs.GetBuyPower());
        // A bought power is not switched on.
        Assert.False(prefs.Power);

        // Exactly the price is enough.
        ItemButton("_slowButton").onClick.Invoke();
        Assert.Equal(0, prefs.GetStarData);
        Assert.Equal(1, prefs.SlowCount);
        Assert.Equal(1, prefs.GetBuySlow());
        // A bought slow leaves time scale at 1.
        Assert.Equal(1f, Time.timeScale);

        Assert.True(Tracked("BuyStretchAtScene") && Tracked("BuyRestrictAtScene") && Tracked("BuyPowerAtScene") && Tracked("BuySlowAtScene"));
        Assert.False(Field<Animator>(ItemsManager.Instance, "_notEnoughStarAnim").WasTriggered("show"));
    }

    [Fact]
    public void ItemsWithNoneLeftAndStarsShortShowTheWarningAndBuyNothing()
    {
        LoadRound();
        var prefs = PlayerPrefsManager.Instance;
        prefs.SubtractStretch();
        prefs.SubtractStretch();
        prefs.SubtractRestrict();
        prefs.SubtractRestrict();
        prefs.SetPowerCount(0);
        prefs.SetSlowCount(0);
        // 119 is one short of the 120 for power and slow, and 59 is one short of the 60 for
        // stretch and restrict.
        prefs.SetStarData(119);
        Host.Frame();
        var warning = Field<Animator>(ItemsManager.Instance, "_notEnoughStarAnim");

        ItemButton("_powerButton").onClick.Invoke();
        ItemButton("_slowButton").onClick.Invoke();
        prefs.SetStarData(59);
        ItemButton("_stretchButton").onClick.Invoke();
        ItemButton("_restrictButton").onClick.Invoke();

        // Each refused buy shows the warning once and spends nothing.
        Assert.Equal(4, warning.TriggerCount("show"));
        Assert.Equal(59, prefs.GetStarData);
        Assert.Equal(0, prefs.StretchCount + prefs.RestrictCount + prefs.PowerCount + prefs.SlowCount);
        Assert.Equal(0, prefs.GetBuyStretch() + prefs.GetBuyRestrict() + prefs.GetBuyPower() + prefs.GetBuySlow());
        Assert.Equal("+", ItemsManager.Instance.PowerValue.text);
        Assert.False(prefs.Power);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Scenes.Distance, PlayerConfig.Instance.Distance);
    }

    [Fact]
    public void PauseFreezesTheRoundAndShowsThePanelResumeUndoesIt()
    {
        LoadRound();
        Host.Frame(30);
        var panel = Field<CanvasGroup>(PauseManager.Instance, "_pauseCanvasGroup");
        Assert.Equal(0f, panel.alpha);

        PauseButton("_pauseButton").onClick.Invoke();
        // Pausing sets time scale to 0, so a second of play leaves dot B where it was.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GamePlayManager.Instance.Paused);
        Assert.Equal(1f, panel.alpha);
        Assert.True(panel.interactable && panel.blocksRaycasts);
        Assert.True(Tracked("Pause_popup_showed"));
        var b = PlayerConfig.Instance.SpriteB.transform.position;
        Host.Seconds(1f);
        Assert.Equal(b, PlayerConfig.Instance.SpriteB.transform.position);

        PauseButton("_resumeButton").onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GamePlayManager.Instance.Paused);
        Assert.Equal(0f, panel.alpha);
        Assert.False(panel.interactable || panel.blocksRaycasts);
        Host.Frame(10);
        // After resume the dots move again.
        Assert.NotEqual(b, PlayerConfig.Instance.SpriteB.transform.position);
    }

    [Fact]
    public void RetryFromPauseReloadsTheRoundRunning()
    {
        LoadRound();
        Host.Frame();
        var oldRound = GamePlayManager.Instance;
        PauseButton("_pauseButton").onClick.Invoke();

        PauseButton("_retryButton").onClick.Invoke();
        // The reload takes effect within two frames.
        Host.Frame(2);
        // Unity's == reports a destroyed object as null where a plain reference check would not.
        // This shows the reload destroyed the old round.
        Assert.True(oldRound == null);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GamePlayManager.Instance);
        Assert.False(GamePlayManager.Instance.Paused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Field<CanvasGroup>(PauseManager.Instance, "_pauseCanvasGroup").alpha);
        Assert.True(Tracked("Button_replay_in_pause_press"));
    }

    [Fact]
    public void HomeFromPauseLoadsTheHomeSceneWithMenuMusic_AndTimeRunsAgain()
    {
        LoadRound();
        Host.Frame();
        PauseButton("_pauseButton").onClick.Invoke();

        PauseButton("_homeButton").onClick.Invoke();
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Object.FindObjectOfType<HomeScreeenUI>());
        // Unity's == again, so a destroyed round manager counts as gone.
        Assert.True(GamePlayManager.Instance == null);
        var music = AudioManager.Instance.GetComponents<AudioSource>().Single(s => s.loop);
        Assert.Equal(AudioManager.Instance.BackgroundMenu, music.clip);
        Assert.True(music.isPlaying);
        Assert.True(Tracked("Button_back_home_in_pause_press"));
        // Leaving through home must put time scale back to 1 after the pause set it to 0.
        Assert.Equal(1f, Time.timeScale);
    }
}
