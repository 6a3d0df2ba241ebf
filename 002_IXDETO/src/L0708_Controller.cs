/*
 * A PlayMaker action that forwards the chosen Actions value to the L0708_SceneController
 * singleton. Start begins a measurement, Stop ends it and records a table row, and
 * ClearCurrentMeasures empties the table. It finishes on entry, so it spans no frames.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0708")]
public class L0708_Controller : FsmStateAction
{
    public enum Actions
    {
        Start,
        Stop,
        ClearCurrentMeasures
    }

    public Actions currentAction;

    public L0708_Controller() {}

    public override void OnEnter()
    {
        switch (currentAction)
        {
            case Actions.Start:
                MonoSingleton<L0708_SceneController>.instance.StartMeasure();
                break;
            case Actions.ClearCurrentMeasures:
                MonoSingleton<L0708_SceneController>.instance.ClearCurrentMeasures();
                break;
            case Actions.Stop:
                MonoSingleton<L0708_SceneController>.instance.StopMeasure();
                break;
        }
        Finish();
    }
}
