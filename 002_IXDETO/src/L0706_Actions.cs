/*
 * PlayMaker action for L0706 that resumes or pauses the main animation, or reads the rate cursor
 * value. It finishes in the same frame in every case.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0706")]
public class L0706_Actions : FsmStateAction {

	public enum Actions {
		AnimationResume,
		AnimationPause,
		GetRateValue
	}

    public IXDETO.L0706.L0706_Main MAIN;

	public IXDETO.L0706.RateCursorController cursorController;
	public FsmFloat cursorValue;

	public Actions currentAction;

	public override void OnEnter () {

		switch (this.currentAction)
		{
			case Actions.AnimationResume:
            this.MAIN.AnimationResume();
			break;
			case Actions.AnimationPause:
            this.MAIN.AnimationPause(0);
			break;
			case Actions.GetRateValue:
            this.GetRateValue();
			break;
		}

		this.Finish();

	}

	private void GetRateValue () {

		// Without a cursor controller, the stored value keeps its previous content.
		if (this.cursorController != null)
        cursorValue.Value = this.cursorController.RateValue;

	}

}
