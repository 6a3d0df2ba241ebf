/*
 * A PlayMaker action that copies t, T and g from the scene's L09_04Engine into FSM floats, then
 * finishes.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom")]
public class GetValuesLab0904 : FsmStateAction
{
    static L09_04Engine obj;

    public FsmFloat _time;

    public FsmFloat _T;

    public FsmFloat _g;


    public override void OnEnter()
    {
        // The search runs once. The static field then serves every instance of this action.
        if (obj == null)
        {
            obj = UnityEngine.Object.FindObjectOfType<L09_04Engine>();
        }

        _time.Value = obj.t;
        _T.Value = obj.T;
        _g.Value = obj.g;
        Finish();

    }
}
