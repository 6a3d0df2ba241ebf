/*
 * Base for PlayMaker actions: SendEvent ignores a null event, otherwise raises it and finishes,
 * and CheckAndRemoveDelegate detaches a handler from a delegate field.
 */
using System;
using HutongGames.PlayMaker;

public class BasePlaygroundLabsActions : FsmStateAction
{

    protected void SendEvent(FsmEvent fsmEvent)
    {
        if(fsmEvent == null)
            return;
        Fsm.Event(fsmEvent);
        Finish();
    }

    protected void CheckAndRemoveDelegate(ref Action owner, Action toRemove)
    {
        if(toRemove != null)
            owner = (Action) Delegate.Remove(owner, toRemove);
    }
}
