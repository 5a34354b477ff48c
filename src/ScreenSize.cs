using UnityEngine;

/// <summary>
/// Visible world size of the main orthographic camera, which is centred on the origin.
/// </summary>
public static class ScreenSize
{
    public static float GetScreenToWorldHeight()
    {
        return Camera.main.orthographicSize * 2f;
    }

    public static float GetScreenToWorldWidth()
    {
        return GetScreenToWorldHeight() * Screen.width / Screen.height;
    }
}
