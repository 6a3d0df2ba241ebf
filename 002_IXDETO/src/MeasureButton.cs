/*
 * Measure button whose enabled state follows whether a handler has been added to Click. The Click
 * setter checks the delegate's invocation list, so writing Click += handler on top of the initial
 * empty delegate enables the button. Default puts back the empty delegate and the label text
 * captured in Start, then hides the button.
 */
using System;
using UnityEngine;

public class MeasureButton : MonoBehaviour, FocusController.IFocusable, GUIManager.IGUIComponent
{
    private const string NAME = "MEASURE_BUTTON";

    private static Color DISABLE_COLOR = Color.grey;
    private static Color ENABLE_COLOR = new Color(0.8156863f, 0.21960784f, 0f);

    public Action onButtonEnable = () =>
    {
    };

    private Action click = () =>
    {
    };

    public UILabel textLabel;

    private string defaultText = "ИЗМЕРИТЬ";

    public Action Click
    {
        get
        {
            return click;
        }

        set
        {
            click = value;
            CheckClickAction();
        }
    }

    // Use this for initialization
    void Start()
    {
        CheckClickAction();
        defaultText = GetText();
    }

    /// <summary>
    /// A call with no arguments binds to this overload, not the one with the optional parameter, so
    /// it skips the focus call.
    /// </summary>
    public void ClickHandle()
    {
        click();
    }

    public void ClickHandle(bool fromEnter = false)
    {
        click();
        if (fromEnter) {
        }
        GUIManager.Instance.FocusController.Focus(this);
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public bool IsVisible()
    {
        return gameObject.active;
    }

    public void SetEnable(bool enable)
    {
        GetComponent<Collider>().enabled = enable;
        if (enable)
        {
            textLabel.color = ENABLE_COLOR;
            // Fires on every enable call, even if the button was already enabled.
            onButtonEnable();
        }
        else
        {
            textLabel.color = DISABLE_COLOR;
        }
    }

    public void SetText(string text)
    {
        textLabel.text = text.ToUpper();
    }

    public string GetText()
    {
        return textLabel.text;
    }

    private void CheckClickAction()
    {
        if (click != null)
        {
            // Counts delegates: the empty initial lambda gives 1 and leaves the button disabled,
            // while one added handler gives 2 and enables it.
            SetEnable(!(click.GetInvocationList().Length <= 1));
        }
    }

    public void OnReceiveFocus()
    {
    }

    public void OnLostFocus()
    {
    }

    public void Default()
    {
        click = () =>
        {
        };
        SetText(defaultText);
        CheckClickAction();
        SetVisible(false);
    }
}
