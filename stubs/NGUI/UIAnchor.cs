// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIAnchor, which pins an object to a side of the screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center
    }

    public Side side = Side.Center;
    public Vector2 pixelOffset = Vector2.zero;
}
