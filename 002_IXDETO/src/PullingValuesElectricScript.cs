/*
 * PlayMaker action that copies values from the scene's AnimationElectricScript into FSM variables
 * on entry, rounding t to an int. It keeps tempWater refreshed every frame while the state is
 * active and never calls Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;


[ActionCategory("Custom")]
public class PullingValuesElectricScript : FsmStateAction
{
    AnimationElectricScript obj;
    public FsmFloat U;
    public FsmFloat I;
    public FsmFloat t0;
    public FsmFloat P;
    public FsmFloat A;
    public FsmFloat Q;
    public FsmFloat n;
    public FsmFloat r;
    public FsmFloat mWater;
    public FsmInt t;

    public FsmString tempWater;

    public override void OnEnter()
    {
        // The found component is cached in obj for later entries of this action instance.
        if(obj == null)
        {
            obj = FindObjectOfType<AnimationElectricScript>();
        }

        U.Value = obj.U;
        I.Value = obj.I;
        t0.Value = obj.t0;
        t.Value = Mathf.RoundToInt(obj.t);
        P.Value = obj.P;
        A.Value = obj.A;
        Q.Value = obj.Q;
        n.Value = obj.n;
        r.Value = obj.r;
        mWater.Value = obj.mWater;

        tempWater.Value = obj.tempWater;
    }

    public override void OnUpdate()
    {
        tempWater.Value = obj.tempWater;
        base.OnUpdate();
    }
}
