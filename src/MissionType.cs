/// <summary>
/// Three difficulty levels, Easy, Medium and Hard, valued 0 to 2.
/// </summary>
public enum MissionType
{
    Easy,
    Medium,
    Hard
}
