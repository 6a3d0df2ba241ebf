/*
 * A PlayMaker action that, on entry, finds a Dotbind once and caches it in a static field shared
 * by every instance. It formats that object's road length, height, thrust, a1, a2 and v into FSM
 * strings with unit suffixes, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom")]
public class GetValuesForces : FsmStateAction
{
	private static Dotbind object0710;

	public FsmFloat _n1;

	public FsmFloat _a1;

	public FsmFloat _a2;
	
	public FsmString a1;

	public FsmString a2;

	public FsmString powerTrust;

	public FsmString lengthRoad;

	public FsmString lenghHight;

	public FsmString n;

	public FsmString v;

	public GetValuesForces()
	{
	}

	public override void OnEnter()
	{
		if (object0710 == null)
		{
			object0710 = Object.FindObjectOfType<Dotbind>();
		}
		lengthRoad.Value = $"{object0710.lengthRoad} M";
		lenghHight.Value = $"{object0710.lengthHight} M";
		powerTrust.Value = $"{object0710.powerThrust} Н";
		a1.Value = $"{object0710.a1} кДж";
		a2.Value = $"{object0710.a2} кДж";
		v.Value = $"{object0710.v} M";
		_n1.Value = object0710.n;
		_a1.Value = object0710.a1;
		_a2.Value = object0710.a2;
		// n is a2 / a1, so a2 = 30 and a1 = 40 give 0.75; an a1 of zero gives infinity or NaN.
		_n1.Value = _a2.Value / _a1.Value;
		n.Value = $"{_n1.Value}";
		Finish();
	}
}
