/*
 * Fits a background widget around all TableRows under `table` and places a band of buttons below
 * them. Each frame the width is the widest row plus xOffset and the height is the summed row
 * heights plus yOffset, plus deltaForButtons when any button is visible. The button container is
 * moved to the bottom, stretched to the same width, and its visible buttons are spread out through
 * the table padding. Every value is recomputed each frame but written only when it differs.
 */
using UnityEngine;

public class TableRowContainer : MonoBehaviour
{

    /// <summary>
    /// Pixel width assumed for each button when CalculatePaddings splits the spare width.
    /// </summary>
    const int BUTTON_WIDTH = 140;

    public TableButtonContainer buttonsContainer;
    UIWidget buttonsContainerWidget;
    UITable buttonContainerTable;

    public UIWidget widget;
    public UITable table;
    public int xOffset;
    public int yOffset;
    public int deltaForButtons = 50;

    // Use this for initialization
    void Start()
    {
        buttonsContainerWidget = buttonsContainer.GetComponent<UIWidget>();
        buttonContainerTable = buttonsContainer.GetComponent<UITable>();
    }

    // Update is called once per frame
    void Update()
    {
        if (widget.width != GetWidth())
            widget.width = GetWidth();
        if (widget.height != GetHeight())
            widget.height = GetHeight();

        // Only a positive xOffset moves the widget, by half of each offset, and only a change in x
        // triggers the move.
        if (xOffset > 0)
        {
            if (widget.gameObject.transform.localPosition.x != xOffset / 2f)
            {
                Vector3 lp = widget.gameObject.transform.localPosition;
                widget.gameObject.transform.localPosition = new Vector3(xOffset / 2f, -(yOffset / 2f), lp.z);
            }
        }

        if (buttonsContainer.transform.localPosition.y != GetButtonContainerYPosition())
        {
            Vector3 lp = buttonsContainer.transform.localPosition;
            buttonsContainer.transform.localPosition = new Vector3(lp.x, GetButtonContainerYPosition(), 0);
        }

        if (buttonsContainerWidget.width != GetWidth())
            buttonsContainerWidget.width = GetWidth();
        if (buttonsContainerWidget.height != deltaForButtons)
            buttonsContainerWidget.height = deltaForButtons;

        if (buttonContainerTable.padding.x != CalculatePaddings(buttonsContainer.GetVisibleButtons()))
        {
            buttonContainerTable.padding = new Vector2(CalculatePaddings(buttonsContainer.GetVisibleButtons()), 0);
            buttonContainerTable.Reposition();
        }
    }

    int GetWidth()
    {
        int width = 0;
        TableRow[] rows = table.GetComponentsInChildren<TableRow>();
        foreach (var r in rows)
        {
            if (r.GetCurrentWidth() > width)
                width = r.GetCurrentWidth();
        }
        return width + xOffset;
    }

    int GetHeight()
    {
        int height = 0;
        TableRow[] rows = table.GetComponentsInChildren<TableRow>();
        foreach (var r in rows)
        {
            height += r.GetCurrentHeight();
        }
        if (buttonsContainer.GetVisibleButtons() > 0)
            return height + yOffset + deltaForButtons;
        else
            return height + yOffset;
    }

    /// <summary>
    /// Places the button band at the bottom: a height of 300 with deltaForButtons 50 gives -250.
    /// </summary>
    int GetButtonContainerYPosition()
    {
        return -(GetHeight() - deltaForButtons);
    }

    int GetButtonContainerXPosition()
    {
        return 0;
    }

    /// <summary>
    /// Splits the spare width into equal padding on both sides of each button: width 700 with 2
    /// buttons gives 700 - 280 = 420 and 420 / 4 = 105. Integer division drops remainders, and
    /// buttons wider than the table give a negative padding.
    /// </summary>
    int CalculatePaddings(int buttonNumbers)
    {
        if (buttonNumbers <= 0)
            return 0;
        int cleanWidth = GetWidth() - (buttonNumbers * BUTTON_WIDTH);
        return cleanWidth / (buttonNumbers * 2);
    }
}
