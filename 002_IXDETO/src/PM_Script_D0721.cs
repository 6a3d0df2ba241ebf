/*
 * PlayMaker state action that, on entry, checks three FsmBool flags and then finishes at once.
 * Stage one moves StepOne to local origin and raises Click.click. Stage two raises the
 * activateStageTwo request. Null-pos moves StepOne to (1000, 1000, 1000) and StepTwo to (0, -0.3,
 * 0). Null-pos runs last, so if it is set together with stage one, StepOne ends up at 1000.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom")]
public class PM_Script_D0721 : FsmStateAction
{
    public Click ScriptStageOne;
    public BlendShapesAndAnimCol ScriptStageTwo;

    public GameObject StepOne;
    public GameObject StepTwo;

    public FsmBool ActivateStageOne = false;
    public FsmBool ActivateStageTwo = false;
    public FsmBool ActivateNullPosStageTwo = false;

    void Start()
    {

    }

    public override void OnEnter()
    {
        if (ActivateStageOne.Value == true)
        {
            StepOne.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
            ScriptStageOne.click = true;
        }

        if (ActivateStageTwo.Value == true)
        {
            ScriptStageTwo.activateStageTwo = true;
        }

        if (ActivateNullPosStageTwo.Value == true)
        {
            StepOne.transform.localPosition = new UnityEngine.Vector3(1000f, 1000f, 1000f);
            StepTwo.transform.localPosition = new UnityEngine.Vector3(0f, -0.3f, 0f);
        }
        
        // Finishing inside OnEnter makes the action complete immediately, so the state can move on
        // at once.
        Finish();
    }
}
