/*
 * PlayMaker action that pairs a MeasurementVolume with the object to sink, starts the measurement,
 * and sends OnAnimationFinishEvent when the reading completes; it never calls Finish, so the state
 * waits for that event.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0705")]
public class L0705_MeasureVolume : FsmStateAction
{
	public FsmGameObject SubjectOfMeasure;
	public FsmGameObject ObjectOfMeasure;
	public FsmEvent OnAnimationFinishEvent;


	public override void OnEnter ()
	{
		var Subj = SubjectOfMeasure.Value.GetComponent<MeasurementVolume>();
		var Obj = ObjectOfMeasure.Value.GetComponent<ObjectOfVolumeMeasurement>();
		Subj.ObjectOfMeasure = Obj;
		Subj.CallbackOnFinish = () => {
			Fsm.Event(OnAnimationFinishEvent);
		};
		Subj.CreateMeasure();
	}
}
