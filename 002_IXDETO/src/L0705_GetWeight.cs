/*
 * PlayMaker action that copies the scalepan's current Mass into the mass variable, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0705")]
public class L0705_GetWeight : FsmStateAction
{
	[RequiredField]
	public Scalepan scalepan;
	public FsmFloat mass;

	public override void OnEnter ()
	{
		mass.Value = scalepan.Mass;
		Finish();
	}

}
