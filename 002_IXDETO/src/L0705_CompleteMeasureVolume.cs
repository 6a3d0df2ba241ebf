/*
 * PlayMaker action that puts the measured object back where MeasurementVolume found it, then
 * finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0705")]
public class L0705_CompleteMeasureVolume : FsmStateAction
{
	public FsmGameObject SubjectOfMeasure;

	public override void OnEnter ()
	{
		SubjectOfMeasure.Value.GetComponent<MeasurementVolume>().ReturnObjectOnOldPos();
		Finish();
	}
}
