/*
 * Bridges L0808_Controller to PlayMaker. Wait options attach a lambda to a controller callback
 * that calls SendEvent with the configured event, and CheckMeasure snapshots the circuit once.
 * Here the controller's CheckMeasure both judges the rheostat position for the current step and
 * advances that step. Running this option repeatedly therefore walks through the three required
 * positions.
 */
using System;
using HutongGames.PlayMaker;

[ActionCategory("L0808")]
public class L0808_Actions : BasePlaygroundLabsActions
{
    public L0808_Controller Controller;
    public Option CurrentOption;

    public enum Option
    {
        WaitMakeBuild,
        WaitFirstMeasure,
        WaitSecondMeasure,
        WaitThirdMeasure,
        CheckMeasure
    }

    public FsmEvent OnMakeBuildEvent;

    public FsmEvent OnFirstMeasureEvent;
    public FsmEvent OnSecondMeasureEvent;
    public FsmEvent OnThirdMeasureEvent;

    /// <summary>
    /// Only the amperage of an accepted measurement is exported.
    /// </summary>
    public FsmFloat MeasureAmperage;

    public FsmEvent MeasureSuccess;

    public FsmEvent MeasureFailure;

    /// <summary>
    /// Kept so OnExit passes the same lambda instances that OnEnter attached.
    /// </summary>
    private Action onMakeDelegate;
    private Action onFirstMeasureDelegate;
    private Action onSecondMeasureDelegate;
    private Action onThirdMeasureDelegate;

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

            // This option runs synchronously and finishes inside CheckMeasure. It attaches
            // nothing, and OnExit has no case for it.
            case Option.CheckMeasure:
                CheckMeasure();
                break;
        }
    }

    /// <summary>
    /// Switches on CurrentOption again, so the option must not change while the state is active.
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

    /// <summary>
    /// Order matters here. Controller.CheckMeasure changes the controller's lab state on the first
    /// two accepted positions, and only then does SaveMeasure record the reading and the amperage
    /// go to the FSM. A rejected position leaves the state unchanged and fires MeasureFailure if it
    /// is set. Finish runs either way.
    /// </summary>
    private void CheckMeasure()
    {
        var measure = Controller.CurrentMeasure();
        bool measureWasAdded = Controller.CheckMeasure(measure);
        if (measureWasAdded)
        {
            Controller.SaveMeasure(measure);
            MeasureAmperage.Value = measure.Amperage;

            if (MeasureSuccess != null)
            {
                Fsm.Event(MeasureSuccess);
            }
        }
        else if (MeasureFailure != null)
        {
            Fsm.Event(MeasureFailure);
        }
        Finish();
    }
}
