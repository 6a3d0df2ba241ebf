/*
 * Holds the stored stereo 3D options. Each value carries a default and a callback that writes
 * changes straight into Stereo3D.Instance, so apply itself has nothing left to do.
 */
using System;
using UnityEngine;

[Serializable]
public class Stereo3DSettings : BaseSettings<Stereo3DSettings>
{
    public EnumValue<Stereo3D.StereoMode> StereoMode =
        new EnumValue<Stereo3D.StereoMode>(
            typeof (Stereo3D.StereoMode),
            Stereo3D.StereoMode.Off,
            (mode) => { Stereo3D.Instance.stereoMode = mode; });

    public EnumValue<Stereo3D.AnaglyphType> AnaglyphType =
        new EnumValue<Stereo3D.AnaglyphType>(
            typeof(Stereo3D.AnaglyphType),
            Stereo3D.AnaglyphType.FullColor,
            (mode) => { Stereo3D.Instance.anaglyphType = mode; });

    public MinMaxValue<float> Interaxial = new MinMaxValue<float>(
        0.01f,
        1f,
        0.25f,
        (f) => { Stereo3D.Instance.interaxial = f; });

    /// <summary>
    /// The callback maps the value through tan(f·π/2) before storing it: 0.89 gives tan(80.1°) ≈
    /// 5.73, and 0.7 gives tan(63°) ≈ 1.96.
    /// </summary>
    public MinMaxValue<float> ZeroParallax = new MinMaxValue<float>(
        0.7f,
        1f,
        0.89f,
        (f) => { Stereo3D.Instance.zeroParallax = Mathf.Tan(f * Mathf.PI / 2f); });

    private Stereo3DSettings()
    {
        fileName = "Stereo3DSettings";
    }
    
    protected override ApplyType apply()
    {
        return ApplyType.Nothing;
    }

    /// <summary>
    /// Pushes all four stored values at once and sizes the checkerboard pattern to the screen's
    /// current resolution, taking rows from the height and columns from the width.
    /// </summary>
    private void set3d()
    {
        Stereo3D.Instance.anaglyphType = AnaglyphType.Value;
        Stereo3D.Instance.stereoMode = StereoMode.Value;
        Stereo3D.Instance.interaxial = Interaxial.Value;
        Stereo3D.Instance.zeroParallax = ZeroParallax.Value;
        Stereo3D.Instance.checkerboardRows = UnityEngine.Screen.currentResolution.height;
        Stereo3D.Instance.checkerboardColumns = UnityEngine.Screen.currentResolution.width;
    }
}
