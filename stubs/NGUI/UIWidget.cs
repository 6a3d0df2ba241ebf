// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIWidget, the base of the drawn widgets.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    public Color color = Color.white;
    public int depth;
    public Pivot pivot = Pivot.Center;

    public int width = 100;
    public int height = 100;

    /// <summary>Sizes the widget to its content; a plain widget has none.</summary>
    public virtual void MakePixelPerfect()
    {
    }

    /// <summary>NGUI widgets rebuild their geometry here; nothing is drawn, so there is nothing to rebuild.</summary>
    public void Update()
    {
    }
}
