/*
 * Plays the endless mode and checks how mission goals complete, announce and pay out, and what the
 * endless game-over screen shows. A test loads scene 2, runs one frame and stops the spawners. It
 * may swap in its own goals with Replace, where type 0 is the easy group and index picks one of
 * its five missions. It then scores by placing enemy dots between the ball ends, or uses items by
 * pressing ItemsManager's buttons. Results are read from PlayerPrefsManager's mission flags and
 * from MissionController's private UI fields by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndlessTests : GameTest
{
    [Fact]
    public void EndlessRound_PointsBuildUpAcrossRounds_CompleteTheScoreMission_ClaimGivesStars()
    {
        StartEndless();
        // Each dot placed between the ends scores 10, so five dots save 50 toward the score goal.
        CollectDots(5);
        Assert.Equal(50, PlayerPrefsManager.Instance.GetScoreToSaveForEndless);
        Assert.False(PlayerPrefsManager.Instance.GetTypeMissionComplete(0, 0));
        Assert.False(Group(MissionController.Instance, "_easyGroup")[0].transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled);

        Field<Button>(PauseManager.Instance, "_pauseButton").onClick.Invoke();
        // Retry reloads the round. The saved total of 50 carries over, and the next 50 bring it to
        // the 100 the first easy mission asks for.
        Field<Button>(PauseManager.Instance, "_retryButton").onClick.Invoke();
        Host.Frame(2);
        StopSpawners();
        Assert.Equal(50, PlayerPrefsManager.Instance.GetScoreToSaveForEndless);
        CollectDots(5);

        var controller = MissionController.Instance;
        // Completing a score goal resets the saved total to 0 and raises the announce count to 1,
        // shown on the mission button's badge.
        Assert.Equal(0, PlayerPrefsManager.Instance.GetScoreToSaveForEndless);
        Assert.True(PlayerPrefsManager.Instance.GetTypeMissionComplete(0, 0));
        Assert.Equal(1, PlayerPrefsManager.Instance.GetAnnounceMission);
        Assert.Equal("1", Field<Text>(controller, "_missionAnnounce").text);
        Assert.True(Field<Animator>(controller, "_missionAnnounceAnim").gameObject.activeSelf);
        var element = Group(controller, "_easyGroup")[0];
        Assert.Equal(MissionStatus.Completed, element.Status);
        Assert.True(element.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled);

        Field<Button>(controller, "_missionButton").onClick.Invoke();
        Assert.Equal(1f, Field<CanvasGroup>(controller, "_missionCanvasGroup").alpha);
        element.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1f, Field<CanvasGroup>(controller, "_missionDetailCg").alpha);
        Assert.True(Field<Button>(controller, "_claimButton").gameObject.activeSelf);
        Assert.False(Field<Button>(controller, "_playButton").gameObject.activeSelf);
        Assert.Equal("Score 100 points", controller.MissionTexts[0].text);
        Assert.True(controller.Sticks[0].activeSelf);

        // Claiming pays one star, 501, marks the mission awarded, disables its button, clears the
        // announce badge and counts 1 of 5 easy missions.
        Field<Button>(controller, "_claimButton").onClick.Invoke();
        Assert.Equal(501, PlayerPrefsManager.Instance.GetStarData);
        Assert.Equal("501", Field<Text>(controller, "_starData").text);
        Assert.True(PlayerPrefsManager.Instance.GetAwardMission(0, 0));
        Assert.Equal(MissionStatus.Awarded, element.Status);
        Assert.False(element.GetComponent<Button>().interactable);
        Assert.Equal(0, PlayerPrefsManager.Instance.GetAnnounceMission);
        Assert.False(Field<Animator>(controller, "_missionAnnounceAnim").gameObject.activeSelf);
        Assert.Equal("1/5", controller.EasyStatus.text);
        Assert.Equal("0/5", controller.MediumStatus.text);
    }

    [Fact]
    public void TwoScoreGoalsReachedByTheSameTotal_TheSecondCountsFromZeroAfterTheFirst()
    {
        StartEndless();
        // Two easy missions both ask for 10 points. The test expects the first to take the 10 and
        // reset the total, so the second needs another dot.
        Replace(0, 1, (EndlessAct.Score, 10));
        Replace(0, 2, (EndlessAct.Score, 10));
        var prefs = PlayerPrefsManager.Instance;

        CollectDots(1);
        Assert.True(prefs.GetTypeMissionComplete(0, 1));
        Assert.False(prefs.GetTypeMissionComplete(0, 2));
        Assert.Equal(0, prefs.GetScoreToSaveForEndless);
        CollectDots(1);
        Assert.True(prefs.GetTypeMissionComplete(0, 2));
    }

    [Fact]
    public void EnteringAgain_WithAClaimedScoreGoalAndASavedTotalAboveIt_KeepsTheTotalAndTheClaim()
    {
        StartEndless();
        var prefs = PlayerPrefsManager.Instance;
        // Marks easy mission 0 as completed and awarded, with a saved total of 100, before
        // reloading the scene.
        prefs.SetMissionComplete(0, 0, 0);
        prefs.SetTypeMissionComplete(0, 0);
        prefs.SetAwardMission(0, 0);
        prefs.AddScoreToSaveForEndless(100);
        Host.LoadScene(2);
        Host.Frame(2);

        // Reloading must keep the total at 100 and the awarded state, not complete the goal again
        // or reset the total.
        Assert.Equal(100, PlayerPrefsManager.Instance.GetScoreToSaveForEndless);
        Assert.True(PlayerPrefsManager.Instance.GetAwardMission(0, 0));
        Assert.Equal(MissionStatus.Awarded, Group(MissionController.Instance, "_easyGroup")[0].Status);
    }

    [Fact]
    public void EndlessGameOver_ShowsTheScore_AndTheHighScoreFromTheRoundBefore()
    {
        StartEndless();
        CollectDots(3);
        // Three dots score 30, then an enemy against end A ends the round. The first game over
        // shows 30, which is also the new high score, so the high-score counter stays hidden.
        HitDotA();
        Host.Seconds(2.5f);
        var screens = ShowGameOver.Instance;
        Assert.Equal(1f, Field<CanvasGroup>(screens, "_gameOverGroup").alpha);
        Assert.Equal("30", Field<Text>(Field<HandleScore>(screens, "_handleScore"), "scoreText").text);
        Assert.False(Field<HighScoreCount>(screens, "_highScoreCount").gameObject.activeSelf);
        Assert.Equal(30, PlayerPrefsManager.Instance.HighScore);

        Field<Button>(screens, "_replayButton").onClick.Invoke();
        Host.Frame(2);
        StopSpawners();
        Assert.Equal("30", Field<Text>(GamePlayUIManager.Instance, "_bestText").text);
        CollectDots(2);
        HitDotA();
        Host.Seconds(2.5f);
        screens = ShowGameOver.Instance;
        Assert.Equal("20", Field<Text>(Field<HandleScore>(screens, "_handleScore"), "scoreText").text);
        var best = Field<HighScoreCount>(screens, "_highScoreCount");
        Assert.True(best.gameObject.activeSelf);
        // The second round scores 20, below the best. The counter appears showing the 30 from
        // before, and the stored high score stays 30.
        Assert.Equal("30", Field<Text>(best, "score").text);
        Assert.Equal(30, PlayerPrefsManager.Instance.HighScore);
    }

    [Fact]
    public void BuySupportItemGoal_SumsTheFourBuyCounters_WhenCheckedAfterFourSeconds()
    {
        StartEndless();
        // One easy goal that counts support items bought, with an amount of 4.
        Replace(0, 0, (EndlessAct.BuySupportItem, 4));
        var prefs = PlayerPrefsManager.Instance;
        for (int i = 0; i < 2; i++)
        {
            prefs.SubtractStretch();
            prefs.SubtractRestrict();
            prefs.SubtractPower();
            prefs.SubtractSlow();
        }
        foreach (string button in new[] { "_stretchButton", "_restrictButton", "_powerButton", "_slowButton" })
        {
            Press(button);
        }
        // At 3.5 s the goal is not yet complete and at 4 s it is, so the check runs once between
        // those two times.
        Host.Seconds(3.5f);
        Assert.False(prefs.GetTypeMissionComplete(0, 0));
        Host.Seconds(0.5f);
        Assert.True(prefs.GetTypeMissionComplete(0, 0));
    }

    [Fact]
    public void UseSupportItemGoals_CountUsesOfAllItems_AndANoUseGoalFailsOnceAnItemIsUsed()
    {
        StartEndless();
        // Index 2 asks for 0 uses, index 3 for 3 uses, and index 4 pairs one use with five stars.
        Replace(0, 1, (EndlessAct.UseSupportItem, 1));
        Replace(0, 2, (EndlessAct.UseSupportItem, 0));
        Replace(0, 3, (EndlessAct.UseSupportItem, 3));
        Replace(0, 4, (EndlessAct.UseSupportItem, 1), (EndlessAct.Star, 5));
        var prefs = PlayerPrefsManager.Instance;

        Press("_slowButton");
        Assert.True(prefs.GetTypeMissionComplete(0, 1));
        // One use fills index 4's first part, but the star part keeps that mission open.
        Assert.True(prefs.GetMissionComplete(0, 4, 0));
        Assert.False(prefs.GetTypeMissionComplete(0, 4));
        // Index 2's only part reads as done after a use, yet the mission as a whole is not
        // complete.
        Assert.True(prefs.GetMissionComplete(0, 2, 0));
        Assert.False(prefs.GetTypeMissionComplete(0, 2));
        Assert.False(prefs.GetTypeMissionComplete(0, 3));
        Press("_restrictButton");
        Assert.False(prefs.GetTypeMissionComplete(0, 3));
        Press("_powerButton");
        // Slow, restrict and power make three uses of different items, completing index 3. Indices
        // 1 and 3 give the announce count of 2.
        Assert.True(prefs.GetTypeMissionComplete(0, 3));
        Assert.False(prefs.GetTypeMissionComplete(0, 2));
        Assert.Equal(2, prefs.GetAnnounceMission);
    }

    [Fact]
    public void PowerAndStretchGoal_CompletesOnlyWhileBothItemsAreActive()
    {
        StartEndless();
        Replace(0, 4, (EndlessAct.UsePowerAndStretchSameTime, 1));
        var prefs = PlayerPrefsManager.Instance;

        Press("_stretchButton");
        Assert.False(prefs.GetTypeMissionComplete(0, 4));
        // The test expects 6 s to end the stretch effect, so pressing power alone does not
        // complete the goal. A second stretch press while power is active does.
        Host.Seconds(6f);
        Press("_powerButton");
        Assert.False(prefs.GetTypeMissionComplete(0, 4));
        Press("_stretchButton");
        Assert.True(prefs.GetTypeMissionComplete(0, 4));
    }

    [Fact]
    public void StarTakenWhileSlowingCountsForTheSlowStarGoal()
    {
        StartEndless();
        Replace(0, 4, (EndlessAct.CollectStarWithSlowItem, 1));

        Press("_slowButton");
        Assert.False(PlayerPrefsManager.Instance.GetTypeMissionComplete(0, 4));
        var a = PlayerConfig.Instance.SpriteA.transform.position;
        var b = PlayerConfig.Instance.SpriteB.transform.position;
        // The star is placed between the ends, touching the link, while slow is active, and one
        // frame is enough for it to count.
        Object.Instantiate(Scenes.Pickup("Star", typeof(Star), typeof(DestroyStar)), (a + b) / 2f, Quaternion.identity);
        Host.Frame();

        Assert.True(PlayerPrefsManager.Instance.GetTypeMissionComplete(0, 4));
    }

    /// <summary>
    /// Replaces one mission's requirement with the given goals, each an act with an amount, in the
    /// order listed. Several goals make a mission with several parts, read as
    /// GetMissionComplete(type, index, part).
    /// </summary>
    private static void Replace(int type, int index, params (EndlessAct Act, int Amount)[] goals)
    {
        var missions = new List<EndlessMission>();
        foreach (var goal in goals)
        {
            missions.Add(new EndlessMission { Act = goal.Act, Amount = goal.Amount });
        }
        // Writes into the manager's list directly, so the change holds only for the scene that is
        // loaded now.
        EndlessMissionManager.Instance.TotalMissions[type].TypeMissions[index] = new MissionRequirement { Missions = missions };
    }

    private static void Press(string itemButton)
    {
        // Presses an item button as a tap would, through its onClick listeners.
        Field<Button>(ItemsManager.Instance, itemButton).onClick.Invoke();
    }

    private static void HitDotA()
    {
        var a = PlayerConfig.Instance.SpriteA.transform.position;
        var b = PlayerConfig.Instance.SpriteB.transform.position;
        // Placed 0.4 units beyond end A, on the line from B through A, so the dot hits the end
        // rather than the link. The round must then be in the Over state.
        Object.Instantiate(Scenes.Pickup("Enemy", typeof(EnemyCoinDestroy)), a + (a - b).normalized * 0.4f, Quaternion.identity);
        Host.Frame();
        Assert.Equal(RotatorState.Over, PlayerConfig.Instance.RotatorState);
    }

    private static void StartEndless()
    {
        Host.LoadScene(2);
        // One frame lets the scene's objects start, so the spawners exist before they are stopped.
        Host.Frame();
        StopSpawners();
    }

    private static void StopSpawners()
    {
        foreach (var spawner in Object.FindObjectsOfType<Spawner>())
        {
            spawner.Spawning = false;
        }
    }

    private static void CollectDots(int count)
    {
        var prefab = Scenes.Pickup("Enemy", typeof(EnemyCoinDestroy));
        for (int i = 0; i < count; i++)
        {
            var a = PlayerConfig.Instance.SpriteA.transform.position;
            var b = PlayerConfig.Instance.SpriteB.transform.position;
            // The midpoint of the two ends is on the link. One frame per dot lets each be scored
            // before the ends move for the next.
            Object.Instantiate(prefab, (a + b) / 2f, Quaternion.identity);
            Host.Frame();
        }
    }

    /// <summary>
    /// The mission buttons of one group, in the order the scene built them, numbered 1 to 5.
    /// </summary>
    private static List<EndlessMissionElement> Group(MissionController controller, string name)
    {
        return Field<List<EndlessMissionElement>>(controller, name);
    }

    /// <summary>
    /// Same reflection read as in the ads tests: exact field name, public or not, on the runtime
    /// type, cast to T.
    /// </summary>
    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
