// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIButton, a button that tints its widget on hover and press.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.gray;

    bool mHovered;

    /// <summary>A button whose collider is off can't be clicked, and shows its disabled colour.</summary>
    void OnEnable()
    {
        Collider col = GetComponent<Collider>();
        Tint(col == null || col.enabled ? defaultColor : disabledColor);
    }

    void OnHover(bool isOver)
    {
        mHovered = isOver;
        if (enabled)
            Tint(isOver ? hover : defaultColor);
    }

    /// <summary>As NGUI does, a press also gives the button the focus.</summary>
    void OnPress(bool isPressed)
    {
        if (isPressed)
            UICamera.selectedObject = gameObject;
        if (enabled)
            Tint(isPressed ? pressed : (mHovered ? hover : defaultColor));
    }

    void Tint(Color c)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.color = c;
    }
}
