/*
 * Copies DozimetrLogic.dozimetrValue from the given GameObject into an FSM int when the state is
 * entered. If everyFrame is set, it keeps copying every frame afterwards.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Custom")]
public class PullingValuesL09_17 : FsmStateAction
{
    private DozimetrLogic dozimetrLogicObject;
    public FsmInt valueNormalDozimetr;
    public FsmGameObject dozimetrFSM;
    public bool everyFrame;

    public override void OnEnter()
    {
        // Finishing here means OnUpdate never runs while dozimetrLogicObject is still unset.
        if (dozimetrFSM.IsNone)
        {
            Finish();
            return;
        }
        dozimetrLogicObject = dozimetrFSM.Value.GetComponent<DozimetrLogic>();
        valueNormalDozimetr.Value = dozimetrLogicObject.dozimetrValue;
        if (!everyFrame)
        {
            Finish();
        }
    }
    public override void OnUpdate()
    {
        valueNormalDozimetr.Value = dozimetrLogicObject.dozimetrValue;
    }
}
