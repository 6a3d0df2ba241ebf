/*
 * Bridges four L0809_Controller callbacks into PlayMaker events. OnEnter picks one delegate field
 * by CurrentOption and attaches a lambda that calls SendEvent with the matching FsmEvent. OnExit
 * hands that same lambda, with the field passed by ref, to CheckAndRemoveDelegate. There is no
 * CheckMeasure option, so no measurement is taken here.
 */
using System;
using HutongGames.PlayMaker;

[ActionCategory("L0809")]
public class L0809_Actions : BasePlaygroundLabsActions
{
    public L0809_Controller Controller;
    public Option CurrentOption;

    /// <summary>
    /// Each value maps to one controller delegate and one FsmEvent in the switches below.
    /// </summary>
    public enum Option
    {
        WaitMakeBuild,
        WaitFirstMeasure,
        WaitSecondMeasure,
        WaitThirdMeasure
    }

    public FsmEvent OnMakeBuildEvent;

    public FsmEvent OnFirstMeasureEvent;
    public FsmEvent OnSecondMeasureEvent;
    public FsmEvent OnThirdMeasureEvent;

    public FsmFloat MeasureAmperage;

    public FsmEvent MeasureSuccess;

    public FsmEvent MeasureFailure;

    /// <summary>
    /// Stored so OnExit can pass exactly the instance that OnEnter attached.
    /// </summary>
    private Action onMakeDelegate;
    private Action onFirstMeasureDelegate;
    private Action onSecondMeasureDelegate;
    private Action onThirdMeasureDelegate;

    /// <summary>
    /// Only the case matching CurrentOption subscribes, so one action instance waits for a single
    /// callback.
    /// </summary>
    public override void OnEnter()
    {
        switch (CurrentOption)
        {
            case Option.WaitMakeBuild:
                onMakeDelegate = () =>
                {
                    SendEvent(OnMakeBuildEvent);
                };
                Controller.OnMakeBuild += onMakeDelegate;
                break;

            case Option.WaitFirstMeasure:
                onFirstMeasureDelegate = () =>
                {
                    SendEvent(OnFirstMeasureEvent);
                };
                Controller.OnFirstMeasure += onFirstMeasureDelegate;
                break;

            case Option.WaitSecondMeasure:
                onSecondMeasureDelegate = () =>
                {
                    SendEvent(OnSecondMeasureEvent);
                };
                Controller.OnSecondMeasure += onSecondMeasureDelegate;
                break;

            case Option.WaitThirdMeasure:
                onThirdMeasureDelegate = () =>
                {
                    SendEvent(OnThirdMeasureEvent);
                };
                Controller.OnThirdMeasure += onThirdMeasureDelegate;
                break;
        }
    }

    /// <summary>
    /// Uses the same switch as OnEnter, so CurrentOption must be unchanged since OnEnter. Otherwise
    /// a different field and an unset lambda are handed over.
    /// </summary>
    public override void OnExit()
    {
        switch (CurrentOption)
        {
            case Option.WaitMakeBuild:
                CheckAndRemoveDelegate(ref Controller.OnMakeBuild, onMakeDelegate);
                break;

            case Option.WaitFirstMeasure:
                CheckAndRemoveDelegate(ref Controller.OnFirstMeasure, onFirstMeasureDelegate);
                break;

            case Option.WaitSecondMeasure:
                CheckAndRemoveDelegate(ref Controller.OnSecondMeasure, onSecondMeasureDelegate);
                break;

            case Option.WaitThirdMeasure:
                CheckAndRemoveDelegate(ref Controller.OnThirdMeasure, onThirdMeasureDelegate);
                break;
        }
    }
}
