// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: NGUITools, helper functions.
using UnityEngine;

public static class NGUITools
{
    /// <summary>The first camera, in the order the scene holds them, whose culling mask takes in the layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
        {
            if ((cam.cullingMask & mask) != 0)
                return cam;
        }
        return null;
    }

    /// <summary>A random whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        return min == max ? min : Random.Range(min, max + 1);
    }
}
