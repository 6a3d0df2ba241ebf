/*
 * PlayMaker action that, on entering its state, subscribes once to onRun of the OerstedMachine3 on
 * the chosen object and sends onRunEvent when it fires; it never calls Finish and does nothing
 * without the object or component.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System;

public class OerstedActions3 : FsmStateAction
{
    public FsmGameObject oerstedMachine3GameObject;

    public enum Option
    {
        OnRun
    }
    public Option option;

    //Run Event
    public FsmEvent onRunEvent;

    private OerstedMachine3 machine;

    public override void OnEnter()
    {
        if (this.oerstedMachine3GameObject.IsNone)
        {
            return;
        }

        this.machine = this.oerstedMachine3GameObject.Value.GetComponent<OerstedMachine3>();

        if (this.machine == null)
        {
            return;
        }
        else
        {
            switch (option)
            {
                case Option.OnRun:
                    // Declared first so the lambda can unsubscribe itself after one call.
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
