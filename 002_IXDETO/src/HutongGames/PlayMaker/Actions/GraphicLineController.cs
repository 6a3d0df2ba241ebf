/*
 * Performs one edit, chosen by CurrentAction, on a GraphicLine held in an FSM object variable,
 * working against the lines list of the Plot singleton. OnEnter resolves the target line, or
 * creates and registers it for Create. It then runs Exec, which applies the change and calls
 * Invalidate where the line's points or width change. With EveryFrame the same edit repeats from
 * OnUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CustomGUI")]
    public class GraphicLineController : FsmStateAction
    {

        public enum GraphicLineActions
        {
            Create,
            Delete,
            AddPoint,
            RemovePointByIndex,
            SetPointByIndex,
            ClearPoints,
            SetColor,
            SetWidth,
            GetLineFromPlotByIndex
        }

        public FsmObject GraphicLineStorage;
        public GraphicLineActions CurrentAction;

        //for actions
        public Color GraphColor;
        public FsmInt Index;
        public FsmFloat X;
        public FsmFloat Y;
        public FsmFloat Width;

        public bool EveryFrame;

        private Plot plot;
        private GraphicLine line;

        public override void OnEnter()
        {
            plot = Plot.Instance;

            switch (CurrentAction)
            {
                // Create returns before Exec and always finishes, so EveryFrame has no effect for
                // it; the new line starts with no points and GraphColor.
                case GraphicLineActions.Create:

                    line = new GraphicLine(new List<Vector2>(), GraphColor);
                    GraphicLineStorage.Value = line;
                    plot.Lines.Add(line);
                    Finish();
                    return;
                default:
                    // If the stored object is not a GraphicLine, line becomes null.
                    line = GraphicLineStorage.Value as GraphicLine;
                    break;

            }

            Exec();
            if (!EveryFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            if (EveryFrame)
            {
                Exec();
            }
        }

        public override void OnExit()
        {

        }

        private void Exec()
        {
            switch (CurrentAction)
            {
                case GraphicLineActions.AddPoint:
                    line.Coordinates.Add(new Vector2(X.Value, Y.Value));
                    line.Invalidate();
                    break;
                case GraphicLineActions.ClearPoints:
                    line.Coordinates.Clear();
                    line.Invalidate();
                    break;
                case GraphicLineActions.Delete:
                    // Delete removes the line from the plot before destroying it and clears the
                    // variable, so later actions reading GraphicLineStorage get null.
                    plot.Lines.Remove(line);
                    UnityEngine.Object.Destroy(line);
                    GraphicLineStorage.Value = null;
                    break;
                case GraphicLineActions.GetLineFromPlotByIndex:
                    // This only updates the variable; the line field keeps the line resolved in
                    // OnEnter.
                    GraphicLineStorage.Value = plot.Lines[Index.Value];
                    break;
                case GraphicLineActions.SetPointByIndex:
                    // Index must be within the Coordinates range; for example, with three points
                    // only Index 0 to 2 is valid.
                    line.Coordinates[Index.Value] = new Vector2(X.Value, Y.Value);
                    line.Invalidate();
                    break;
                case GraphicLineActions.RemovePointByIndex:
                    line.Coordinates.RemoveAt(Index.Value);
                    line.Invalidate();
                    break;
                case GraphicLineActions.SetColor:
                    // The colour is changed without calling Invalidate.
                    line.CurrentColor = GraphColor;
                    break;
                case GraphicLineActions.SetWidth:
                    line.LineWidth = Width.Value;
                    line.Invalidate();
                    break;
            }
        }
    }
}
