/*
 * One entry of the class drop-down. It shows its buttonValue as text, reports hover and click to
 * MainMenuClassChoicer, and lets the choicer switch its label and shadow between the hover and
 * default colors.
 */
using UnityEngine;

public class MainMenuDropButton : MonoBehaviour
{
    public UIImageButton imageButton;
    public UILabel label;

    public Color DEFAULT_COLOR;
    public Color HOVER_COLOR;
    public Color DEFAULT_SHADOW_COLOR;
    public Color HOVER_SHADOW_COLOR;

    public string buttonValue;

    private bool isHovered;

    // Use this for initialization
    void Start()
    {
        label.text = buttonValue;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        MainMenuClassChoicer.WasClick(this);
    }

    /// <summary>
    /// Leaving any entry clears the choicer's hovered button and restores its default colors.
    /// </summary>
    public void OnHover(bool isOver)
    {
        isHovered = isOver;
        if (isOver)
        {
            MainMenuClassChoicer.SetButton(this);
        }
        else
        {
            MainMenuClassChoicer.Clear();
        }
    }

    public void ReceiveHover()
    {
        label.color = HOVER_COLOR;
        label.effectColor = HOVER_SHADOW_COLOR;
    }

    public void ReturnHover()
    {
        label.color = DEFAULT_COLOR;
        label.effectColor = DEFAULT_SHADOW_COLOR;
    }
}
