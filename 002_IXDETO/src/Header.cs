/*
 * Title bar with a top and a bottom line of text; its own height follows the two labels. Each text
 * or visibility change runs Resize again, and a click on the body asks the focus controller to
 * focus the header.
 */
using UnityEngine;

public class Header : MonoBehaviour, FocusController.IFocusable, GUIManager.IGUIComponent
{
    public UILabel UpLabel;
    public UILabel DownLabel;

    public enum Label
    {
        TOP,
        BOTTOM
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
        Resize();
    }

    public void SetText(Label label, string text)
    {
        if (label == Label.TOP)
        {
            UpLabel.text = text;
        }
        else if (label == Label.BOTTOM)
        {
            DownLabel.text = text;
        }
        Resize();
    }

    public bool IsVisible()
    {
        return gameObject.active;
    }

    private void Start()
    {
        Resize();

    }

    private void Resize()
    {
        int upLongLinesHeight = UpLabel.height;
        int bottomLongLinesHeight = DownLabel.height;
        // Frame height is both label heights plus 30, e.g. labels 40 and 24 high give 94.
        GetComponent<UIWidget>().height = upLongLinesHeight + bottomLongLinesHeight + 30;
    }

    public void ClickOnBody()
    {
        GUIManager.Instance.FocusController.Focus(this);
    }

    #region IFocusable implementation 

    public void OnReceiveFocus()
    {
    }

    public void OnLostFocus()
    {
    }

    #endregion
    #region IGUIComponent implementation

    public void Default()
    {
        // Clearing both texts and hiding returns the header to its empty state when GUIManager
        // resets.
        SetText(Label.BOTTOM,string.Empty);
        SetText(Label.TOP,string.Empty);
        SetVisible(false);
    }

    #endregion
}
