/*
 * Two PlayMaker actions each divide one FSM variable by another, store the float quotient and
 * finish on entry.
 */
using HutongGames.PlayMaker;

[ActionCategory("LeverActions")]
public class DivFloatToFloat : FsmStateAction
{
    public FsmFloat dividend;
    public FsmFloat divisor;
    public FsmFloat result;

	public override void OnEnter()
	{
		result.Value = (dividend.Value/divisor.Value);
      Finish();
	}

}
[ActionCategory("LeverActions")]
public class DivIntToInt_Float : FsmStateAction
{
    public FsmInt dividend;
    public FsmInt divisor;
    public FsmFloat result;

	public override void OnEnter()
	{
		// Both ints are cast first, so 7 / 2 gives 3.5 rather than 3.
		result.Value = (float) dividend.Value/(float) divisor.Value;
      Finish();
	}

}
