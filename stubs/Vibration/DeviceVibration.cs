// Stand-in for the phone's vibrator (the native vibration plugin): each buzz is recorded with its
// length instead of shaking a device.
using System.Collections.Generic;

public static class DeviceVibration
{
    private static readonly List<long> _buzzes = new List<long>();

    public static IReadOnlyList<long> Buzzes
    {
        get { return _buzzes; }
    }

    public static void Vibrate(long milliseconds)
    {
        _buzzes.Add(milliseconds);
    }

    public static void Reset()
    {
        _buzzes.Clear();
    }
}
