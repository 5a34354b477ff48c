/// <summary>
/// Two modes, StoriesMode as the default 0, then EndlessMode.
/// </summary>
public enum SceneType
{
    StoriesMode,
    EndlessMode
}
