// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIScrollBar, a scroll bar holding its position.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    /// <summary>Position from 0 (start) to 1 (end).</summary>
    public float value;
}
