/*
 * Lets the user cycle through a fixed set of text choices: the model's standard value plus its
 * wrong values, shuffled into a linked list. Up and down clicks and wheel steps over this object's
 * collider move to the next or previous node and wrap at the ends. Each assignment to CurrentValue
 * updates the label and, if enabled, the check colour. The cell counts as correct only while the
 * current entry is the model's StandartValue object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TableList : TableComponentParent, TableComponentParent.Checkable, TableComponentParent.TableCell
{
    public UILabel label;
    public Camera mCamera;

    NewModelData.List listModel = null;

    /// <summary>
    /// Holds the order after shuffling; SetValue indexes into this order.
    /// </summary>
    LinkedList<NewModelData.Value<string>> valuesList;

    LinkedListNode<NewModelData.Value<string>> currentValue;
    /// <summary>
    /// The setter calls ValueChange, which reads CurrentValue.Value, so only non-null nodes may be
    /// assigned.
    /// </summary>
    public LinkedListNode<NewModelData.Value<string>> CurrentValue
    {
        get
        {
            return currentValue;
        }
        set
        {
            currentValue = value;
            ValueChange();
        }
    }

    bool autoCheck = true;
    bool autoChangeColor = true;

    int position;



    /// <summary>
    /// The auto-check flags are copied before the list is built, so the first selection is already
    /// checked and coloured by those settings.
    /// </summary>
    public void Initialization(NewModelData.List _list)
    {
        listModel = _list;

        autoCheck = listModel.AutoCheck;
        autoChangeColor = listModel.AutoCheckBackgroundChange;

        CreateValuesList();

    }

    private void CreateValuesList()
    {
        valuesList = new LinkedList<NewModelData.Value<string>>();

        valuesList.AddLast(listModel.StandartValue);
        foreach (NewModelData.Value<string> val in listModel.WrongValues)
            valuesList.AddLast(val);

        OtherUtils.Shuffle(valuesList);

        // Selects the first node whose text equals InitValue's text. When none matches,
        // CurrentValue stays null, the label is not set, and the buttons do nothing.
        foreach(NewModelData.Value<string> val in valuesList)
        {
            if (val.mValue == listModel.InitValue.mValue)
            {
                CurrentValue = valuesList.Find(val);
                break;
            }
        }


    }

    /// <summary>
    /// With the entries A, B and C, Up from C wraps to A; DownButtonClick below moves the other
    /// way, from A to C.
    /// </summary>
    public void UpButtonClick()
    {
        if (CurrentValue != null)
        {
            if (CurrentValue.Next != null)
                CurrentValue = CurrentValue.Next;
            else
                CurrentValue = valuesList.First;
           
        }
    }

    public void DownButtonClick()
    {
        if (CurrentValue != null)
        {
            if (CurrentValue.Previous != null)
                CurrentValue = CurrentValue.Previous;
            else
                CurrentValue = valuesList.Last;
        }
    }

    protected override void ValueChange()
    {
        base.ValueChange();

        label.text = CurrentValue.Value.mValue;

        if (autoCheck)
            Check(autoChangeColor);
    }

    protected override void CustomUpdate()
    {
        base.CustomUpdate();

        if (Input.GetAxis("Mouse ScrollWheel") < 0 && MouseScrollOverWidget())
            DownButtonClick();
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && MouseScrollOverWidget())
            UpButtonClick();
    }

    protected override void CustomStart()
    {
        base.CustomStart();
        // The camera is cached here for MouseScrollOverWidget, which tests this object's own
        // collider.
        mCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    bool MouseScrollOverWidget()
    {
        Ray castRay = mCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(castRay, out hit))
        {
            if (hit.collider == GetComponent<Collider>())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses == on the entries rather than their text, so a wrong value that happens to read like
    /// the standard one still fails.
    /// </summary>
    bool Check()
    {
        return currentValue.Value == listModel.StandartValue;
    }


    public void RevertToRightValue()
    {
        // Finds the node that holds the model's current standard entry.
        CurrentValue = valuesList.Find(listModel.StandartValue);
    }

    /// <summary>
    /// The background changes only when the colour string converts; otherwise it keeps its previous
    /// colour.
    /// </summary>
    public bool Check(bool withBackgroundChange)
    {
        bool res = Check();

        if (withBackgroundChange)
        {
            Color colContainer;
            string colorString = res ? listModel.BackgroundColor : listModel.ErrorBackgroundColor;
            if (OtherUtils.StringToColor(colorString, out colContainer))
                back.color = colContainer;
        }

        return res;
    }

    public void OnClick()
    {

    }

    public NewModelData.ModelItemParent GetModelItemParent()
    {
        return listModel;
    }

    public override string GetValue()
    {
        return CurrentValue.Value.mValue;
    }

    /// <summary>
    /// The text is an index into the shuffled order, not a choice's text: "2" selects the third
    /// entry. Non-numeric text returns false, and the index must lie between 0 and count - 1.
    /// </summary>
    public override bool SetValue(string mValue)
    {
        int intValue;
        if (Int32.TryParse(mValue, out intValue))
        {
            List<NewModelData.Value<string>> listValues = new List<NewModelData.Value<string>>(valuesList);
            var item = listValues[intValue];

            LinkedListNode<NewModelData.Value<string>> value = valuesList.Find(item);
            if (value != null)
            {
                CurrentValue = value;
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Makes the first entry whose text matches the model's standard; the current selection and the
    /// colour are left as they are until the next check.
    /// </summary>
    public bool SetRightValue(string mValue)
    {
        foreach (NewModelData.Value<string> val in valuesList)
        {
            if (val.mValue == mValue)
            {
                listModel.StandartValue = val;
                return true;
            }
        }
        return false;
    }
}
