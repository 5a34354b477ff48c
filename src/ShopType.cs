/// <summary>
/// Three shop kinds, Character, Item and Star, valued 0 to 2.
/// </summary>
public enum ShopType
{
    Character,
    Item,
    Star
}
