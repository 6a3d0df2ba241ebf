// Stand-in for the Stereo3D stereo camera renderer, which can't be had here: holds its mode and values and draws nothing.
using UnityEngine;

public class Stereo3D : MonoBehaviour
{
    public enum StereoMode
    {
        Off,
        Anaglyph,
        HorizontalStereo,
        VerticalStereo,
        Interlaced,
        Chess,
        None
    }

    public enum AnaglyphType
    {
        FullColor,
        Monochrome,
        Optimized,
        Purple
    }

    public enum Cams3D
    {
        LeftRight,
        RightLeft,
        LeftOnly,
        RightOnly
    }

    // The stereo camera in the scene; null until one wakes.
    public static Stereo3D Instance;

    public StereoMode stereoMode = StereoMode.Off;
    public AnaglyphType anaglyphType = AnaglyphType.FullColor;
    public float interaxial;
    public float zeroParallax;
    public int checkerboardRows;
    public int checkerboardColumns;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
