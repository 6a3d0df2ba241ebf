// Stand-in for the native ARWrapper marker tracker, which can't be had here: the host's way to tell the C stand-in (stubs/ARWrapper) that a marker is in view.
using System.Runtime.InteropServices;
using UnityEngine;

public static class ARWrapperHost
{
    [DllImport("ARWrapper")]
    static extern void hostSetMarker(int i, bool detected, double x, double y, double z, double qx, double qy, double qz, double qw);

    // Marker index i (in the order markers were added) is seen at that pose, or lost.
    public static void SetMarker(int i, bool detected, Vector3 position, Quaternion rotation)
    {
        hostSetMarker(i, detected, position.x, position.y, position.z, rotation.x, rotation.y, rotation.z, rotation.w);
    }
}
