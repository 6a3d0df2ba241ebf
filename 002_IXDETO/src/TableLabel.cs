/*
 * Shows read-only text taken from a label model's DefaultValue. Each frame it estimates how many
 * text lines the label occupies and, when that number changes, asks the parent TableRow to resize
 * every cell in the row.
 */
using UnityEngine;

public class TableLabel : TableComponentParent, TableComponentParent.TableCell
{
    public UILabel label;

    NewModelData.Label labelModel = null;

    int currentRowCount = 1;
    public int CurrentRowCount
    {
        get 
        {
            return currentRowCount;
        }
        set
        {
            currentRowCount = value;
        }
    }

    public void Initialization(NewModelData.Label _label)
    {
        labelModel = _label;
        label.text = labelModel.DefaultValue.mValue;
    }

    protected override void CustomUpdate()
    {
        base.CustomUpdate();

        // Integer division: a height of 60 with font size 20 gives 3 rows, and a height of 50 also
        // gives 2.
        int newRowCount = label.height / label.fontSize;
        if (newRowCount != CurrentRowCount)
        {
            CurrentRowCount = newRowCount;

            // The parent transform must carry a TableRow, which then takes the largest row count
            // among its labels.
            TableRow tableRow = transform.parent.gameObject.GetComponent<TableRow>();
            tableRow.ResizeChildren();
        }
    }

    public void SetText(string text)
    {
        label.text = text;
    }

    public void SetBackgroundColor(Color color)
    {
        back.color = color;
    }

    /// <summary>
    /// Puts out the current row count and reports whether it is below the integer value of the
    /// cell's size.
    /// </summary>
    public bool PossibleToDecreaseHeight(out int possibleHeight)
    {
        possibleHeight = CurrentRowCount;
        return (possibleHeight < (int)size);
    }
    public NewModelData.ModelItemParent GetModelItemParent()
    {
        return labelModel;
    }

    public override string GetValue()
    {
        return label.text;
    }

    public override bool SetValue(string mValue)
    {
        SetText(mValue);
        return true;
    }
}
