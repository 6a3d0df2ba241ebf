// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIImageButton, a button that swaps its sprite on hover and press.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    bool mHovered;

    /// <summary>A button whose collider is off can't be clicked, and shows its disabled sprite.</summary>
    void OnEnable()
    {
        Collider col = GetComponent<Collider>();
        Show(col == null || col.enabled ? normalSprite : disabledSprite);
    }

    void OnHover(bool isOver)
    {
        mHovered = isOver;
        if (enabled)
            Show(isOver ? hoverSprite : normalSprite);
    }

    /// <summary>As NGUI does, a press also gives the button the focus.</summary>
    void OnPress(bool pressed)
    {
        if (pressed)
            UICamera.selectedObject = gameObject;
        if (enabled)
            Show(pressed ? pressedSprite : (mHovered ? hoverSprite : normalSprite));
    }

    void Show(string sprite)
    {
        if (target != null && !string.IsNullOrEmpty(sprite))
            target.spriteName = sprite;
    }
}
