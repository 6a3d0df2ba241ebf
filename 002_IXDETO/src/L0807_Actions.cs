/*
 * Exposes L0807_Controller to PlayMaker. Four options wait for a controller callback by attaching
 * a lambda that calls SendEvent with the configured FsmEvent. The CheckMeasure option reads the
 * circuit once, records the reading and reports the outcome. The stored lambdas let OnExit hand
 * the exact attached instance to CheckAndRemoveDelegate, with the controller field passed by ref.
 */
using System;
using HutongGames.PlayMaker;

[ActionCategory("L0807")]
public class L0807_Actions : BasePlaygroundLabsActions
{
    public L0807_Controller Controller;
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
    /// These receive the accepted measurement's values so later states can use them. They are
    /// written only when the measurement is accepted.
    /// </summary>
    public FsmFloat MeasureAmperage;
    public FsmFloat MeasureVoltage;
    public FsmFloat MeasureResistance;

    /// <summary>
    /// Both outcome events are optional; a null event is simply not fired.
    /// </summary>
    public FsmEvent MeasureSuccess;

    public FsmEvent MeasureFailure;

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

            // This option subscribes to nothing, and OnExit has no case for it.
            case Option.CheckMeasure:
                CheckMeasure();
                break;
        }
    }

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
    /// Takes a snapshot from the controller and accepts it only when Controller.CheckMeasure
    /// returns true, which here means List.Contains finds no equal stored measurement. On
    /// acceptance, the measurement is stored first, so the same reading fails if repeated later. It
    /// then copies amperage, voltage and resistance into the FSM variables and fires
    /// MeasureSuccess; otherwise it fires MeasureFailure. Finish runs in both cases, because all
    /// the work happens inside OnEnter.
    /// </summary>
    private void CheckMeasure()
    {
        var measure = Controller.CurrentMeasure();
        bool measureWasAdded = Controller.CheckMeasure(measure);
        if (measureWasAdded)
        {
            Controller.SaveMeasure(measure);
            MeasureAmperage.Value = measure.Amperage;
            MeasureVoltage.Value = measure.Voltage;
            MeasureResistance.Value = measure.Resistance;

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
