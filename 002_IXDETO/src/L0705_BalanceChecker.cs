/*
 * PlayMaker action that, on entry and every frame after, asks the weigher whether it is balanced
 * and sends EventOnBalanced or EventOnDisbalance accordingly.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0705")]
public class L0705_BalanceChecker : FsmStateAction
{
   public Weigher weigher;
	public FsmEvent EventOnBalanced;
	public FsmEvent EventOnDisbalance;

	public override void OnEnter ()
	{
		MainAction();
	}

	public override void OnUpdate ()
	{
		MainAction();
	}

	private void MainAction() {
		if (weigher.IsBalanced()) 
			Fsm.Event(EventOnBalanced);
		else
			Fsm.Event(EventOnDisbalance);
    }
}
