/*
 * PlayMaker action that bridges L0821_SecondStageController events into FSM transitions, with its
 * own event-sending and unsubscribe helpers. OnEnter attaches a delegate to the controller event
 * picked by CurrentOption. When the controller raises that event, the delegate fires the
 * configured FsmEvent and finishes the action. OnExit detaches the same delegate, and the
 * CheckMeasure option finishes without subscribing.
 */
using HutongGames.PlayMaker;

[ActionCategory("L0821")]
public class L0821_SecondStageActions : FsmStateAction {
    public L0821_SecondStageController Controller;
    public Option CurrentOption;

    public FsmEvent OnMakeBuildEvent;
    public FsmEvent OnFirstMeasureEvent;
    public FsmEvent OnSecondMeasureEvent;
    public FsmEvent OnThirdMeasureEvent;
    public FsmFloat MeasureAmperage;
    public FsmEvent MeasureFailure;

    /// <summary>
    /// Stored so that OnExit can remove the exact anonymous instance added in OnEnter.
    /// </summary>
    System.Action onMakeDelegate;
    System.Action onFirstMeasureDelegate;
    System.Action onSecondMeasureDelegate;
    System.Action onThirdMeasureDelegate;

    public enum Option {
        WaitMakeBuild,
        WaitFirstMeasure,
        WaitSecondMeasure,
        WaitThirdMeasure,
        CheckMeasure
    }

    public override void OnEnter() {
        switch (CurrentOption) {
            case Option.WaitMakeBuild:
                onMakeDelegate = delegate {
                    SendEvent(OnMakeBuildEvent);
                };
                Controller.OnMakeBuild += onMakeDelegate;
                break;

            case Option.WaitFirstMeasure:
                onFirstMeasureDelegate = delegate {
                    SendEvent(OnFirstMeasureEvent);
                };
                Controller.OnFirstMeasure += onFirstMeasureDelegate;
                break;

            case Option.WaitSecondMeasure:
                onSecondMeasureDelegate = delegate {
                    SendEvent(OnSecondMeasureEvent);
                };
                Controller.OnSecondMeasure += onSecondMeasureDelegate;
                break;

            case Option.WaitThirdMeasure:
                onThirdMeasureDelegate = delegate {
                    SendEvent(OnThirdMeasureEvent);
                };
                Controller.OnThirdMeasure += onThirdMeasureDelegate;
                break;

            case Option.CheckMeasure:
                CheckMeasure();
                break;
        }
    }

    public override void OnExit() {
        switch (CurrentOption) {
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
    /// An unassigned event makes this a no-op. The FSM is not signalled and the action stays
    /// unfinished, so a later raise of the controller event can still complete it.
    /// </summary>
    void SendEvent(FsmEvent fsmEvent) {
        if (fsmEvent == null) {
            return;
        }

        Fsm.Event(fsmEvent);
        Finish();
    }

    /// <summary>
    /// The field is passed by ref because removing from a delegate produces a new delegate that
    /// must be written back to the controller's field. A null toRemove, as when OnEnter never set
    /// that delegate, is skipped.
    /// </summary>
    void CheckAndRemoveDelegate(ref System.Action owner, System.Action toRemove) {
        if (toRemove != null) {
            owner -= toRemove;
        }
    }

    /// <summary>
    /// Completes at once without measuring anything.
    /// </summary>
    void CheckMeasure() {
        Finish();
    }
}
