/*
 * PlayMaker action that waits for one of three L0822_Controller build events, chosen by
 * CurrentOption, and turns it into the matching FsmEvent through the inherited SendEvent. The
 * delegate added in OnEnter is kept in a field and removed in OnExit, so the subscription lasts
 * only while the state is active.
 */
using HutongGames.PlayMaker;
using System;

[ActionCategory("L0822")]
public class L0822_Actions : BasePlaygroundLabsActions {

	public L0822_Controller Controller;
	public Option CurrentOption;

	public FsmEvent OnFirstMakeEvent;
	public FsmEvent OnSecondMakeEvent;
	public FsmEvent OnThirdMakeEvent;

	/// <summary>
	/// Held so that OnExit can unsubscribe the same anonymous instance.
	/// </summary>
	System.Action onFirstMakeDelegate;
	System.Action onSecondMakeDelegate;
	System.Action onThirdMakeDelegate;

	public enum Option {
		FirstMake,
		SecondMake,
		ThirdMake
	}

	public override void OnEnter() {
		switch (CurrentOption) {
			case Option.FirstMake:
				onFirstMakeDelegate = delegate {
					SendEvent(OnFirstMakeEvent);
				};
				Controller.OnFirstMake += onFirstMakeDelegate;
				break;

			case Option.SecondMake:
				onSecondMakeDelegate = delegate {
					SendEvent(OnSecondMakeEvent);
				};
				Controller.OnSecondMake += onSecondMakeDelegate;
				break;

			case Option.ThirdMake:
				onThirdMakeDelegate = delegate {
					SendEvent(OnThirdMakeEvent);
				};
				Controller.OnThirdMake += onThirdMakeDelegate;
				break;

		}
	}

	public override void OnExit() {
		switch (CurrentOption) {
			case Option.FirstMake:
				CheckAndRemoveDelegate(ref Controller.OnFirstMake, onFirstMakeDelegate);
				break;

			case Option.SecondMake:
				CheckAndRemoveDelegate(ref Controller.OnSecondMake, onSecondMakeDelegate);
				break;

			case Option.ThirdMake:
				CheckAndRemoveDelegate(ref Controller.OnThirdMake, onThirdMakeDelegate);
				break;

		}
	}

}
