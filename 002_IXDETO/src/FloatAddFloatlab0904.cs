/*
 * A PlayMaker action that averages three float inputs and takes a tenth of that average as the
 * period resultT. From it, it derives g = 0.64·π²/T², the relative error Eg = 0.0625 + 0.02/T, the
 * absolute error Eg·g and g plus that error, then finishes at once.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using Random = UnityEngine.Random;

[ActionCategory("Custom")]
public class FloatAddFloatlab0904 : FsmStateAction
{
    public FsmFloat float1;
    public FsmFloat float2;
    public FsmFloat float3;

    public FsmFloat result;

    public FsmFloat resultT;

    public FsmFloat g;

    public FsmFloat deltag;

    public FsmFloat gAndDeltag;

    public FsmFloat Eg;

    public override void OnEnter()
    {
        result.Value = ((float1.Value + float2.Value + float3.Value) / 3);
        Debug.Log("1");
        // Inputs 10, 10, 10 give result 10 and resultT 1, so g ≈ 6.317, Eg 0.0825, deltag ≈ 0.521
        // and gAndDeltag ≈ 6.838. A zero average makes resultT 0, and g and Eg become infinite.
        resultT.Value = result.Value / 10;
        Debug.Log("2");
        g.Value = 0.64f * Mathf.Pow(Mathf.PI, 2) / Mathf.Pow(resultT.Value, 2);
        Debug.Log("3");
        Eg.Value = 0.0625f + 0.02f / resultT.Value;
        Debug.Log("4");
        deltag.Value = Eg.Value * g.Value;
        Debug.Log("5");
        gAndDeltag.Value = g.Value + deltag.Value;
        Debug.Log("6");

        Finish();
    }
}
