// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: RealTime, the clock that time scale doesn't slow.
using UnityEngine;

public static class RealTime
{
    /// <summary>Seconds of frames since the start, whatever Time.timeScale is.</summary>
    public static float time
    {
        get { return Time.unscaledTime; }
    }
}
