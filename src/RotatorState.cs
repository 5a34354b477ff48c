/// <summary>
/// Two states, Playing and Over; Serializable lets Unity store them.
/// </summary>
[System.Serializable]
public enum RotatorState
{
    Playing,
    Over
}
