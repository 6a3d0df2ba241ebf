/*
 * PlayMaker action that forwards one command to the MeasurementDimensions on measureDimens:
 * Complete clears lines and restores the object, NextStep animates a stage, CheckComplete and
 * GetSizes read progress or one size into FSM variables.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0705")]
public class MeasureDimensionControll : FsmStateAction
{
    public enum ActionsTypes{NextStep, Complete, CheckComplete, GetSizes}
    [RequiredField]
	public FsmGameObject measureDimens;
	public ActionsTypes currentType;
	public FsmEvent OnAnimationComplete;

    public FsmInt IndexOfSizes;
    public FsmFloat Storage;
    public FsmBool IsComplete;

    private MeasurementDimensions measure;

	public override void OnEnter ()
	{
		measure = measureDimens.Value.GetComponent<MeasurementDimensions>();
		switch (currentType) {
		case ActionsTypes.Complete:
			measure.ClearLines();
			measure.ReturnObject();
			break;
		case ActionsTypes.NextStep:
			measure.NextStage(()=>{Fsm.Event(OnAnimationComplete);});
			break;
		case ActionsTypes.CheckComplete:
			IsComplete.Value = measure.IsComplete();
			break;
		case ActionsTypes.GetSizes:
			Storage.Value = measure.sizes[IndexOfSizes.Value];
			break;
		}
		// Finishes immediately for every type; NextStep's OnAnimationComplete is sent later from
		// the tween callback.
		Finish();
	}

}
