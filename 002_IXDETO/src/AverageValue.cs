/*
 * On entering the state, writes the arithmetic mean of the three float inputs into result and
 * finishes at once.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom")]
public class AverageValue:FsmStateAction
{
    public FsmFloat value1;
    public FsmFloat value2;
    public FsmFloat value3;

    public FsmFloat result;

    public override void OnEnter()
    {
        result.Value = (value1.Value + value2.Value + value3.Value) / 3;
        Finish();
    }
}
