/*
 * PlayMaker action that mirrors weigher.IsOverload() into the IsOverload bool on entry and every
 * frame while the state is active.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0705")]
public class L0705_OverloadChecker : FsmStateAction
{
   [RequiredField]
   public Weigher weigher;
	[RequiredField]
    public FsmBool IsOverload;
    
	public override void OnEnter ()
	{
		IsOverload.Value = weigher.IsOverload();
    }

	public override void OnUpdate ()
	{
		IsOverload.Value = weigher.IsOverload();
	}
}
