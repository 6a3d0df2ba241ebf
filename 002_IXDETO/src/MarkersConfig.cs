using IXDETO;
using UnityEngine;

/// <summary>
/// Set this class in the first scene to hold camera calibration and markers (natural and ArUco)
/// </summary>
public class MarkersConfig : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Unity inspector.
    /// </summary>
    public TextAsset CameraCalibration; //set in unity3d

    /// <summary>
    /// Holds the ArUco and natural marker assets that the summary above describes.
    /// </summary>
    public TextAsset[] ArucoMarkers;
    public Texture2D[] NaturalMarkers;
}
