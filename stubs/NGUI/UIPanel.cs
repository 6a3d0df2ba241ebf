// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIPanel, the widgets' container with alpha, depth and clipping.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    /// <summary>Clip area: centre x, centre y, width, height.</summary>
    public Vector4 clipRange;
}
