/// <summary>
/// Names endless-mode actions, with None at value 0 so a default field holds None; the rest cover
/// totals, item uses, purchases and collecting with items.
/// </summary>
public enum EndlessAct
{
    None,
    Score,
    Star,
    Skull,
    StretchItem,
    RestrictItem,
    SlowItem,
    PowerItem,
    UseSupportItem,
    UsePowerAndStretchSameTime,
    BuySupportItem,
    BuyPowerItem,
    CollectDotWithStretch,
    CollectDotWithSlow,
    CollectStarWithPowerItem,
    CollectStarWithSlowItem,
    CollectStarWithStretchItem,
    CollectStarWithRestrictItem,
    CollectSkullWithStretch,
    CollectSkullWithRestrict
}
