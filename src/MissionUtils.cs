/*
 * Turns each mission's Act and Amount into an English sentence and writes it into the Text of the
 * matching row. Count and Times handle singular and plural wording. For several acts an Amount of
 * zero turns the goal into a "don't" sentence.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the story missions of a stage into the mission rows of a panel.
/// </summary>
public static class MissionUtils
{
    /// <summary>
    /// Row i (i below count) gets the sentence for mission i of the stage. The row's Text is on the
    /// row itself or below it.
    /// </summary>
    public static void MissionDetail(int count, int stageIndex, List<Transform> contents)
    {
        // stageIndex must be a valid index into StageRequirements; StageManager counts stages from
        // 1.
        List<Mission> missions = StageManager.Instance.StageRequirements[stageIndex].Missions;
        // The loop stops at the shortest of count, missions and rows, and rows past that are left
        // unchanged. For example, with count 3, two missions and three rows, only rows 0 and 1 are
        // written.
        for (int i = 0; i < count && i < missions.Count && i < contents.Count; i++)
        {
            // The row's own Text is used first, and otherwise the first Text found among its
            // children.
            Text text = contents[i].GetComponent<Text>();
            if (text == null)
            {
                text = contents[i].GetComponentInChildren<Text>();
            }
            text.text = Describe(missions[i]);
        }
    }

    private static string Describe(Mission mission)
    {
        // For the item and breaking goals a zero here selects the "don't" wording instead of a
        // count.
        int n = mission.Amount;
        switch (mission.Act)
        {
            case Act.Score:
                return "Reach " + n + " points";
            case Act.Star:
                return "Collect " + Count(n, "star", "stars");
            case Act.Skull:
                // For example, n 0 gives "Don't break any skulls" and n 1 gives "Break 1 skull
                // with power".
                return n == 0 ? "Don't break any skulls" : "Break " + Count(n, "skull", "skulls") + " with power";
            case Act.StretchItem:
                // For example, n 2 gives "Use stretch 2 times" and n 1 gives "Use stretch once".
                return n == 0 ? "Don't use stretch" : "Use stretch " + Times(n);
            case Act.RestrictItem:
                return n == 0 ? "Don't use restrict" : "Use restrict " + Times(n);
            case Act.PowerItem:
                return n == 0 ? "Don't use power" : "Use power " + Times(n);
            case Act.SlowItem:
                return n == 0 ? "Don't use slow" : "Use slow " + Times(n);
            case Act.FindTreasure:
                return "Find " + Count(n, "treasure", "treasures");
            case Act.DontUseItems:
                return "Don't use any items";
            case Act.UseStretchCollectStar:
                return "Collect " + Count(n, "star", "stars") + " while stretching";
            case Act.UseRestrictCollectStar:
                return "Collect " + Count(n, "star", "stars") + " while restricting";
            case Act.UseSlowCollectStar:
                return "Collect " + Count(n, "star", "stars") + " while slowing";
            case Act.UsePowerCollectStar:
                return "Collect " + Count(n, "star", "stars") + " with power";
            case Act.UseStretchCollectDot:
                return "Collect " + Count(n, "dot", "dots") + " while stretching";
            case Act.UseRestrictCollectDot:
                return "Collect " + Count(n, "dot", "dots") + " while restricting";
            case Act.UseStretchAndPowerSameTime:
                // This case has no zero check, so an Amount of 0 gives "Use stretch and power
                // together 0 times".
                return "Use stretch and power together " + Times(n);
            case Act.OnlyUseStretch:
                return "Use stretch and no other item";
            case Act.OnlyUseRestrict:
                return "Use restrict and no other item";
            case Act.IceCube:
                return n == 0 ? "Don't break any ice cubes" : "Break " + Count(n, "ice cube", "ice cubes");
            case Act.UsePowerBreakIceCube:
                return "Break " + Count(n, "ice cube", "ice cubes") + " with power";
            case Act.UseStretchBreakSkull:
                return "Break " + Count(n, "skull", "skulls") + " while stretching";
            case Act.UseRestrictBreakIceCube:
                return "Break " + Count(n, "ice cube", "ice cubes") + " while restricting";
            case Act.WoodenBox:
                return n == 0 ? "Don't break any wooden boxes" : "Break " + Count(n, "wooden box", "wooden boxes");
            case Act.FindSkullFromWoodenBox:
                return "Find " + Count(n, "skull", "skulls") + " in wooden boxes";
            case Act.UseStretchStretchBreakBoxFindTreasure:
                return "Find " + Count(n, "treasure", "treasures") + " in wooden boxes while stretching";
            case Act.UseRestrictCollectWoodenBox:
                return "Break " + Count(n, "wooden box", "wooden boxes") + " while restricting";
            case Act.UsePowerCollectWoodenBox:
                return "Break " + Count(n, "wooden box", "wooden boxes") + " with power";
            // An Act with no case here leaves the row blank.
            default:
                return string.Empty;
        }
    }

    private static string Count(int n, string one, string many)
    {
        // Only exactly 1 takes the singular: 1 gives "1 star", while 0 and 5 give "0 stars" and "5
        // stars".
        return n + " " + (n == 1 ? one : many);
    }

    private static string Times(int n)
    {
        // 1 gives "once" and any other value a number, so 3 gives "3 times".
        return n == 1 ? "once" : n + " times";
    }
}
