/*
 * PlayMaker action that raises OnStandalone on entry and then finishes.
 */
using HutongGames.PlayMaker;

[ActionCategory("Standalone")]
public class StandaloneCheck : FsmStateAction {

	public FsmEvent OnStandalone;

	public FsmEvent OnNonStandalone;
	public override void OnEnter () {

		this.Fsm.Event(this.OnStandalone);
		this.Finish();

	}
}
