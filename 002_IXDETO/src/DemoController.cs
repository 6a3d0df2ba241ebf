/*
 * Drives a Demo component on demoGameObject from a PlayMaker state. According to currentAction, it
 * starts the current stage by sending that stage's event to its FSM, moves to the next or previous
 * stage, turns the current stage status into one of four events, or copies the stage header, stage
 * name and measure text into FSM string variables. The action finishes in the same frame once a
 * Demo is found.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("CustomGUI")]
public class DemoController : FsmStateAction {
    
    public FsmGameObject demoGameObject;

    // Events
    public FsmEvent lonelyLastStageEvent;
    public FsmEvent marriedLastStageEvent;
    public FsmEvent marriedMiddleStageEvent;
    public FsmEvent marriedFirstStageEvent;

    // Stage Info
    public FsmString headerTopText;
    public FsmString headerBottomText;
    public FsmString measureButtonText;

    public enum ActionList {
        StartStage, 
        LoadNextStage, 
        LoadPreviousStage, 
        CheckCurrentStageStatus, 
        GetStageInfo
    };

    public ActionList currentAction;

    public DemoController() : base() {
        
    }

    public override void OnEnter() {

        // Covers an unassigned field, a variable set to None and an empty value. Any of them
        // returns before Finish, so the action stays unfinished.
        if (demoGameObject == null || 
            demoGameObject.IsNone || 
            demoGameObject.Value == null) {

            return;
        }

        var demoBehaviour = demoGameObject.Value.GetComponent<Demo>();

        if (demoBehaviour == null) {
            return;
        }

        switch(currentAction) {
            case ActionList.StartStage:

                var currentStage = demoBehaviour.CurrentStage;
                // The target object, FSM name and event name all come from the current stage, so
                // each stage chooses which FSM it starts.
                Fsm.SendEventToFsmOnGameObject(currentStage.FsmGameObject,
                    currentStage.fsmName, currentStage.eventName);

                break;
            case ActionList.LoadNextStage:
                demoBehaviour.LoadNextStage();
            break;
            case ActionList.LoadPreviousStage:
                demoBehaviour.LoadPreviousStage();
            break;
            case ActionList.CheckCurrentStageStatus:

                var status = demoBehaviour.CheckCurrentStageStatus();

                // A status outside these four cases sends no event, and the action still finishes.
                switch(status) {
                    case Demo.StageStatus.LONELY_LAST_STAGE:
                        Fsm.Event(lonelyLastStageEvent);
                        break;
                    case Demo.StageStatus.MARRIED_LAST_STAGE:
                        Fsm.Event(marriedLastStageEvent);
                        break;
                    case Demo.StageStatus.MARRIED_MIDDLE_STAGE:
                        Fsm.Event(marriedMiddleStageEvent);
                        break;
                    case Demo.StageStatus.MARRIED_FIRST_STAGE:
                        Fsm.Event(marriedFirstStageEvent);
                        break;
                }

            break;
            case ActionList.GetStageInfo:

                // Reads CurrentStage at call time, so after LoadNextStage or LoadPreviousStage
                // this reflects the new stage.
                var demoStage = demoBehaviour.CurrentStage;
                headerTopText.Value = demoStage.headerName;
                headerBottomText.Value = demoStage.stageName;

                measureButtonText.Value = demoBehaviour.GetMeasureText();

            break;

        }

        Finish();
    }
}
