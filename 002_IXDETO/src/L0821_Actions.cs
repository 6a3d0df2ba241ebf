/*
 * PlayMaker state action that turns L0821_Controller step events into FSM events. On entering a
 * state it subscribes an anonymous delegate to the controller event chosen by CurrentOption. On
 * exit it removes that same delegate, so each state listens only while it is active. The
 * CheckMeasure option ends the action at once.
 */
using HutongGames.PlayMaker;

[ActionCategory("L0821")]
public class L0821_Actions : BasePlaygroundLabsActions {
	public L0821_Controller Controller;
	public Option CurrentOption;

	public FsmEvent OnMakeBuildEvent;
	public FsmEvent OnFirstMeasureEvent;
	public FsmEvent OnSecondMeasureEvent;
	public FsmEvent OnThirdMeasureEvent;
	public FsmFloat MeasureAmperage;
	public FsmEvent MeasureFailure;

	/// <summary>
	/// Each delegate is kept in a field because an anonymous method can only be unsubscribed
	/// through the exact instance that was added.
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
	/// Finishes immediately without reading the controller, so a CheckMeasure state passes straight
	/// through.
	/// </summary>
	void CheckMeasure() {
		Finish();
	}
}
