/*
 * PlayMaker state action that, on entering its state, stores the integer multiplier times the
 * float multiplier in result and then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LeverActions")]
	public class MultiplyIntToFloat : FsmStateAction
	{
		public FsmInt firstMultiplier;
		public FsmFloat secondMultiplier;
		public FsmFloat result;

		public override void OnEnter()
		{
			result.Value = firstMultiplier.Value * secondMultiplier.Value;
			Finish();
		}
	}
}
