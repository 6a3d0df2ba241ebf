/*
 * A PlayMaker action that copies the elapsed time, period and frequency from the scene's
 * Lab_09_02_Engine into FSM floats, then finishes.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom")]
public class GetValuesLab0902 : FsmStateAction
{
    static Lab_09_02_Engine obj;

    public FsmFloat _time;

    public FsmFloat _T;

    public FsmFloat _V;


    public override void OnEnter()
    {
        // The engine is looked up once and kept in a static field shared by every instance of this
        // action.
        if (obj == null)
        {
            obj = UnityEngine.Object.FindObjectOfType<Lab_09_02_Engine>();
        }

        _time.Value = obj.time;
        _T.Value = obj.T;
        _V.Value = obj.V;

        Finish();

    }
}
