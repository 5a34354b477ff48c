/// <summary>
/// Three values, Continue, GetItem and Claimx4, held as 0 to 2.
/// </summary>
public enum VideoAward
{
    Continue,
    GetItem,
    Claimx4
}
