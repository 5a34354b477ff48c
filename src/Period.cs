/// <summary>
/// Five values, Period1 to Period5, held as 0 to 4.
/// </summary>
public enum Period
{
    Period1,
    Period2,
    Period3,
    Period4,
    Period5
}
