/*
 * PlayMaker action for an OerstedMachine2 on the chosen object: Active switches its colliders on
 * or off and finishes at once, while OnRun waits for the machine's onRun, then sends onRunEvent
 * and unsubscribes. If no object or component is found, the state is left unfinished.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System;

public class OerstedActions2 : FsmStateAction
{
    public FsmGameObject oerstedMachine2GameObject;

    public enum Option
    {
        Active, OnRun
    }
    public Option option;
    public FsmBool oerstedActive;

    //Run Event
    public FsmEvent onRunEvent;

    private OerstedMachine2 machine;

    public override void OnEnter()
    {
        if (this.oerstedMachine2GameObject.IsNone)
        {
            return;
        }

        this.machine = this.oerstedMachine2GameObject.Value.GetComponent<OerstedMachine2>();

        if (this.machine == null)
        {
            return;
        }
        else
        {
            switch (option)
            {
                case Option.Active:
                    machine.Active(oerstedActive.Value);
                    Finish();
                    break;
                case Option.OnRun:
                    // Declared before assignment so the lambda can remove itself from onRun after
                    // firing once.
                    System.Action onStart = null;
                    onStart = () =>
                    {
                        base.Fsm.Event(onRunEvent);
                        machine.onRun -= onStart;
                    };
                    machine.onRun += onStart;
                    break;
            }
        }
    }
}
