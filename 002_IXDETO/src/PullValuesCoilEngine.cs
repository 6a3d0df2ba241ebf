/*
 * A PlayMaker action that copies angleRage from the scene's СoilEngine into an FSM float, then
 * finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Random = UnityEngine.Random;

[ActionCategory("Custom")]
public class PullValuesCoilEngine : FsmStateAction
{
    static СoilEngine obj;

    public FsmFloat angleValue;

    public override void OnEnter()
    {
        // The engine is found once and kept in a static field shared by every instance of this
        // action.
        if (obj == null)
        {
            obj = UnityEngine.Object.FindObjectOfType<СoilEngine>();
        }

        angleValue.Value = obj.angleRage;

        Finish();
    }
}
