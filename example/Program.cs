// The start: does the engine's part for one story round. Builds the managers and the story scene (build index 1)
// for stage 1, runs frames of 1/60 s, taps every half second, prints the round once a second, and ends when the
// round is over or after a fixed span of game time.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Caps the run in game time: at 60 frames to a second the loop stops after at most 120 * 60 =
    /// 7200 frames.
    /// </summary>
    private const int MaxSeconds = 120;

    public static void Main()
    {
        Host.Reset();
        // The builder runs when scene 1 loads, and ManagersOnce keeps a second set of managers
        // from being made if one already exists.
        Host.RegisterScene(1, () =>
        {
            Scenes.ManagersOnce();
            Scenes.Round(SceneType.StoriesMode);
        }, "Stories");
        Host.LoadScene(1);
        Console.WriteLine("Stage " + StageManager.Instance.StageIndex + ": " + Missions());

        int frame = 0;
        // Both limits are checked before each frame, so a round that ends on a frame stops the
        // loop before the next tap.
        while (frame < MaxSeconds * 60 && !RoundOver())
        {
            frame++;
            // Frames 30, 60, 90 and so on tap before the frame runs, which at 1/60 s per frame is
            // once every half second.
            if (frame % 30 == 0)
            {
                Host.Tap(new Vector2(540, 300));
            }
            Host.Frame();
            // Integer division turns the frame count into whole seconds: frame 120 prints as
            // second 2.
            if (frame % 60 == 0)
            {
                Print(frame / 60);
            }
        }

        if (RoundOver())
        {
            // Lets the end-of-round screen come up.
            Host.Seconds(3.5f);
        }
        Console.WriteLine(Ending());
        Console.WriteLine("Saved: last score " + PlayerPrefsManager.Instance.LastScore + ", star balance "
            + PlayerPrefsManager.Instance.GetStarData + ", max stage passed " + PlayerPrefsManager.Instance.GetMaximumStagePassed);
        foreach (string error in Host.Errors)
        {
            Console.Error.WriteLine("error: " + error);
        }
        // Any error recorded by the host makes the exit code 1.
        Environment.Exit(Host.Errors.Count == 0 ? 0 : 1);
    }

    private static bool RoundOver()
    {
        // The round counts as over on success or when the rotator reaches its Over state; Ending
        // reads the same two conditions.
        return GamePlayManager.Instance.Success || PlayerConfig.Instance.RotatorState == RotatorState.Over;
    }

    private static string Missions()
    {
        var missions = StageManager.Instance.StageRequirements[StageManager.Instance.StageIndex].Missions;
        return string.Join(", ", missions.ConvertAll(m => m.Act + " " + m.Amount));
    }

    private static void Print(int second)
    {
        var game = GamePlayManager.Instance;
        // The invariant culture keeps the decimal point a dot whatever the machine's locale.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "{0,3}s  score {1,4}  stars {2,2}  {3}  A ({4:0.00}, {5:0.00})  B ({6:0.00}, {7:0.00})",
            second, game.Score, game.Star, TimeManager.Instance.TimePeriod,
            PlayerConfig.Instance.SpriteA.transform.position.x, PlayerConfig.Instance.SpriteA.transform.position.y,
            PlayerConfig.Instance.SpriteB.transform.position.x, PlayerConfig.Instance.SpriteB.transform.position.y));
    }

    private static string Ending()
    {
        if (GamePlayManager.Instance.Success)
        {
            return "Success: the stage's missions are done, the success screen shows";
        }
        if (PlayerConfig.Instance.RotatorState != RotatorState.Over)
        {
            return "Stopped after " + MaxSeconds + " s of game time";
        }
        // Only reached when the rotator is Over without success; the UI manager's MovedOutside
        // flag picks which of the two reasons is printed.
        string why = GamePlayUIManager.Instance.MovedOutside ? "both dots moved off screen" : "a dot or skull hit a ball end without power";
        return "Game over: " + why + "; the game-over panel shows";
    }
}
