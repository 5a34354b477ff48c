/// <summary>
/// Three mission states valued 0 to 2, so NotCompleted is the default.
/// </summary>
public enum MissionStatus
{
    NotCompleted,
    Completed,
    Awarded
}
