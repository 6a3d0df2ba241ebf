/*
 * Controls the shared Plot from a PlayMaker state. On entry, each option chosen in SEQUENCE runs:
 * Visible shows or hides the plot, and Intervals copies any set bounds, position and scale onto
 * Plot.Instance, then recomputes axes and position. Line runs the sub-options selected by that
 * option's mask on a GraphicLine. GraphicLineStorage carries the line between actions: Create
 * stores the new line there, while Delete and AddPoint work on whatever it holds. The action
 * finishes as soon as OnEnter returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory("NEW GUI")]
public class PlotActions : ParentActions
{
    [Tooltip("Параметр видимости графика")]
    public FsmBool visible;

    public FsmFloat MinX;
    public FsmFloat MaxX;
    public FsmFloat MinY;
    public FsmFloat MaxY;
    public FsmFloat XPosition;
    public FsmFloat YPosition;
    public FsmFloat XScale;
    public FsmFloat YScale;

    public FsmObject GraphicLineStorage;
    public FsmFloat X;
    public FsmFloat Y;

    public FsmInt Index;

    public FsmColor GraphColor;

    private readonly String[] options;
    private readonly Dictionary<String, OptionInfo> optionsInfo;

    public PlotActions()
    {
        // Indexes 0, 1 and 2 from SEQUENCE select Visible, Intervals and Line. Only Line has
        // sub-options, and it is the only option passed to GetChoicedSubOptions.
        options = new String[] { "Visible", "Intervals", "Line" };
        optionsInfo = new Dictionary<string, OptionInfo>
        {
            {"Visible", new OptionInfo("Visible", new String[] { "visible" })},
            {"Intervals", new OptionInfo("Intervals", new String[]
                {
                    "MinX", "MaxX", "MinY", "MaxY", "XPosition", 
                    "YPosition", "XScale", "YScale"
                })
            },
            {"Line", new OptionInfo ()
                {
                    option = "Line",
                    subInfos = new SubOptionsInfo[] 
                    { 
                        new SubOptionsInfo("Create", new String[] { "GraphColor" }),
                        new SubOptionsInfo("Delete", new String[] { "Index" }),
                        new SubOptionsInfo("AddPoint", new String[] { "X", "Y" }),
                        new SubOptionsInfo("RemovePointByIndex", new String[] { "Index" }),
                        new SubOptionsInfo("SetPointByIndex", new String[] { "Index" }),
                        new SubOptionsInfo("ClearPoints", new String[] { "Index" }),
                        new SubOptionsInfo("SetColor", new String[] { "Index" }),
                        new SubOptionsInfo("SetWidth", new String[] { "Index" }),
                        new SubOptionsInfo("GetLineFromPlotByIndex", new String[] { "Index" }),
                    },
                    fields = new String[] { "GraphicLineStorage" }, isMultiple = true
                }
            }
        };
    }

    public override void OnEnter()
    {
        foreach (Int32 i in GetChoicedIndexes())
        {
            String opt = options[i];
            // Visibility changes only when visible has a value; this goes through the static
            // Plot.SetVisible rather than Plot.Instance.
            if (opt == "Visible" & !visible.IsNone)
            {
                Plot.SetVisible(visible.Value);
            }

            if (opt == "Intervals")
            {
                PlotControll();
            }

            if (opt == "Line")
            {
                LineControll(i, optionsInfo["Line"]);
            }
        }
        Finish();
    }

    /// <summary>
    /// Each value is copied only when set, so an Intervals option with only MaxY set changes just
    /// MaxY. XPosition and YPosition are written to the screen width and height coefficients.
    /// </summary>
    private void PlotControll()
    {
        if (!MinX.IsNone)
        {
            Plot.Instance.MinX = MinX.Value;
        }

        if (!MaxX.IsNone)
        {
            Plot.Instance.MaxX = MaxX.Value;
        }

        if (!MinY.IsNone)
        {
            Plot.Instance.MinY = MinY.Value;
        }

        if (!MaxY.IsNone)
        {
            Plot.Instance.MaxY = MaxY.Value;
        }

        if (!XPosition.IsNone)
        {
            Plot.Instance.ScreenWCoeff = XPosition.Value;
        }

        if (!YPosition.IsNone)
        {
            Plot.Instance.ScreenHCoeff = YPosition.Value;
        }

        if (!XScale.IsNone)
        {
            // X and Y scale are written separately, each keeping the other axis and forcing z to
            // 0; with Scale (2, 3, 1) and only XScale 5 set, the result is (5, 3, 0).
            Plot.Instance.Scale = new Vector3(XScale.Value, Plot.Instance.Scale.y, 0f);
        }

        if (!YScale.IsNone)
        {
            Plot.Instance.Scale = new Vector3(Plot.Instance.Scale.x, YScale.Value, 0f);
        }

        // Axes and position are recalculated even when no value was set.
        Plot.Instance.RecalcAxis();
        Plot.Instance.UpdatePos();
    }

    private void LineControll(Int32 optionIndex, OptionInfo optionInfo)
    {
        // Sub-option indexes come from the Line mask; with nine sub-options, nine bits are
        // decoded.
        Int32[] indexes = GetChoicedSubOptions(optionIndex);
        foreach (Int32 i in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[i];
            if (subInfo.subOption == "Create")
            {
                CreateLine();
            }

            if (subInfo.subOption == "Delete")
            {
                DeleteLine();
            }

            if (subInfo.subOption == "AddPoint")
            {
                AddPoint();
            }

            if (subInfo.subOption == "RemovePointByIndex") 
            { 
            }

            if (subInfo.subOption == "SetPointByIndex") 
            { 
            }

            if (subInfo.subOption == "ClearPoints") 
            { 
            }

            if (subInfo.subOption == "SetColor") 
            { 
            }

            if (subInfo.subOption == "SetWidth") 
            { 
            }

            if (subInfo.subOption == "GetLineFromPlotByIndex") 
            { 
            }
        }
    }

    /// <summary>
    /// The new line starts with no points and takes GraphColor; storing it lets a later Delete or
    /// AddPoint, in this action or another, find it.
    /// </summary>
    private void CreateLine()
    {
        GraphicLine newGraphLine = new GraphicLine(new List<Vector2>(), GraphColor.Value);
        GraphicLineStorage.Value = newGraphLine;
        Plot.Instance.Lines.Add(newGraphLine);
        Plot.Instance.InvalidateLines();
    }

    /// <summary>
    /// Acts only on the stored line; after it is removed from Plot's list and destroyed, the
    /// storage is set to null, so a later AddPoint needs a new Create first.
    /// </summary>
    private void DeleteLine()
    {
        GraphicLine target = GraphicLineStorage.Value as GraphicLine;
        Plot.Instance.Lines.Remove(target);
        GameObject.Destroy(target);
        GraphicLineStorage.Value = null;
    }

    /// <summary>
    /// Needs GraphicLineStorage to hold a GraphicLine; appends one point built from X and Y, then
    /// calls Invalidate on that line.
    /// </summary>
    private void AddPoint()
    {
        GraphicLine target = GraphicLineStorage.Value as GraphicLine;
        target.Coordinates.Add(new Vector2(X.Value, Y.Value));
        target.Invalidate();
    }

    /// <summary>
    /// Overriding both accessors lets the base helpers decode the Line mask against this class's
    /// table.
    /// </summary>
    public override String[] OPTIONS()
    {
        return options;
    }

    public override Dictionary<String, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }
}
