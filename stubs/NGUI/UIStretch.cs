// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIStretch, which sizes a widget to the screen less a border.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
    public Vector2 borderPadding = Vector2.zero;
}
