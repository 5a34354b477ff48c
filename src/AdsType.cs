/// <summary>
/// Names either a single ad network or an ordering of several, with Admob always last.
/// </summary>
public enum AdsType
{
    OnlyFAN,
    OnlyUnity,
    OnlyApplovin,
    OnlyAdmob,
    Unity_FAN_AppLovin_Admob,
    Unity_AppLovin_FAN_Admob,
    FAN_Unity_AppLovin_Admob,
    FAN_AppLovin_Unity_Admob,
    AppLovin_FAN_Unity_Admob,
    AppLovin_Unity_FAN_Admob,
    Unity_FAN_Admob,
    FAN_Unity_Admob
}
