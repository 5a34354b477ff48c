/*
 * Turns the missions of an endless-mode entry into English sentences. EndlessMissionDetail finds
 * the entry in EndlessMissionManager's TotalMissions by type and then index, and writes one
 * sentence per mission into the given texts in order. MissionSentence picks the wording by act,
 * and Count and Times put the amount in singular or plural form.
 */
using UnityEngine.UI;

public static class EndlessMissionUtils
{
    public static void EndlessMissionDetail(int type, int index, Text[] texts)
    {
        var missions = EndlessMissionManager.Instance.TotalMissions[type].TypeMissions[index].Missions;
        // Stops at whichever list is shorter: three missions and two texts fill only the first two
        // texts, and unused texts keep their old contents.
        for (int i = 0; i < missions.Count && i < texts.Length; i++)
        {
            texts[i].text = MissionSentence(missions[i]);
        }
    }

    private static string MissionSentence(EndlessMission mission)
    {
        int amount = mission.Amount;
        switch (mission.Act)
        {
            case EndlessAct.Score:
                return "Score " + Count(amount, "point");
            case EndlessAct.Star:
                return "Collect " + Count(amount, "star");
            case EndlessAct.Skull:
                return "Collect " + Count(amount, "skull") + " with the power item";
            case EndlessAct.StretchItem:
                return "Use the stretch item " + Times(amount);
            case EndlessAct.RestrictItem:
                return "Use the restrict item " + Times(amount);
            case EndlessAct.SlowItem:
                return "Use the slow item " + Times(amount);
            case EndlessAct.PowerItem:
                return "Use the power item " + Times(amount);
            case EndlessAct.UseSupportItem:
                // Without this case Count would give "Use 0 support items".
                if (amount == 0)
                {
                    return "Use no support item";
                }
                return "Use " + Count(amount, "support item");
            case EndlessAct.UsePowerAndStretchSameTime:
                // This act's amount is not used in its sentence.
                return "Use the power and stretch items at the same time";
            case EndlessAct.BuySupportItem:
                return "Buy " + Count(amount, "support item");
            case EndlessAct.BuyPowerItem:
                return "Buy " + Count(amount, "power item");
            case EndlessAct.CollectDotWithStretch:
                return "Collect " + Count(amount, "dot") + " with the stretch item";
            case EndlessAct.CollectDotWithSlow:
                return "Collect " + Count(amount, "dot") + " with the slow item";
            case EndlessAct.CollectStarWithPowerItem:
                return "Collect " + Count(amount, "star") + " with the power item";
            case EndlessAct.CollectStarWithSlowItem:
                return "Collect " + Count(amount, "star") + " with the slow item";
            case EndlessAct.CollectStarWithStretchItem:
                return "Collect " + Count(amount, "star") + " with the stretch item";
            case EndlessAct.CollectStarWithRestrictItem:
                return "Collect " + Count(amount, "star") + " with the restrict item";
            case EndlessAct.CollectSkullWithStretch:
                return "Collect " + Count(amount, "skull") + " with the power and stretch items";
            case EndlessAct.CollectSkullWithRestrict:
                return "Collect " + Count(amount, "skull") + " with the power and restrict items";
            // Acts with no case get an empty sentence.
            default:
                return "";
        }
    }

    private static string Count(int amount, string noun)
    {
        // Adds a plain s for anything but exactly one: 1 gives "1 star", 3 gives "3 stars" and 0
        // gives "0 stars".
        return amount + " " + (amount == 1 ? noun : noun + "s");
    }

    private static string Times(int amount)
    {
        // 1 gives "once", 2 gives "2 times" and 0 gives "0 times".
        return amount == 1 ? "once" : amount + " times";
    }
}
