/// <summary>
/// Names 27 kinds of action as plain enum members with default values 0 to 26, ranging from score,
/// star and skull totals to item use, item-and-collect combinations, ice cubes and wooden boxes.
/// </summary>
public enum Act
{
    Score,
    Star,
    Skull,
    StretchItem,
    RestrictItem,
    PowerItem,
    SlowItem,
    FindTreasure,
    DontUseItems,
    UseStretchCollectStar,
    UseRestrictCollectStar,
    UseSlowCollectStar,
    UsePowerCollectStar,
    UseStretchCollectDot,
    UseRestrictCollectDot,
    UseStretchAndPowerSameTime,
    OnlyUseStretch,
    OnlyUseRestrict,
    IceCube,
    UsePowerBreakIceCube,
    UseStretchBreakSkull,
    UseRestrictBreakIceCube,
    WoodenBox,
    FindSkullFromWoodenBox,
    UseStretchStretchBreakBoxFindTreasure,
    UseRestrictCollectWoodenBox,
    UsePowerCollectWoodenBox
}
