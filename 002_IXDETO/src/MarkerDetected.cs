/*
 * Stores the detection state of marker MarkerNum in storeResult and sends trueEvent or falseEvent
 * after DelayEvent seconds. OnEnter subscribes a handler to the marker's OnDetectedChanged event,
 * and OnExit removes that same handler.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("CustomActions")]
public class MarkerDetected : FsmStateAction {

    public FsmInt MarkerNum;
    public FsmFloat DelayEvent;

    [HutongGames.PlayMaker.Tooltip("Event to send if the GameObject is active.")]
    public FsmEvent trueEvent;

    [HutongGames.PlayMaker.Tooltip("Event to send if the GameObject is NOT active.")]
    public FsmEvent falseEvent;

    [UIHint(UIHint.Variable)]
    [HutongGames.PlayMaker.Tooltip("Store the result in a bool variable.")]
    public FsmBool storeResult;
    /// <summary>
    /// The handler is kept in a field because unsubscribing needs the very delegate instance that
    /// was added; a new lambda in OnExit would not remove it.
    /// </summary>
    Action<bool> OnDetectedChanged;

    public MarkerDetected() {}

    public override void Reset() {
        MarkerNum = 0;
        DelayEvent = 0.0f;
        trueEvent = null;
        falseEvent = null;
        storeResult = null;
    }

    public override void OnEnter() {

        OnDetectedChanged = (b) => {
            storeResult.Value = b;
            // The event choice follows the bool: true sends trueEvent and false sends falseEvent,
            // both delayed by DelayEvent.Value seconds.
            Fsm.DelayedEvent((b) ? trueEvent : falseEvent, DelayEvent.Value);
        };

        MarkerObjectsBehaviour.Event(MarkerNum.Value).OnDetectedChanged += OnDetectedChanged;

        // Stores and sends the current detection state once on enter, so a state fires even if no
        // change arrives while this state is active.
        OnDetectedChanged(MarkerObjectsBehaviour.Event(MarkerNum.Value).Detected);
    }

    public override void OnExit() {

        // Uses the current MarkerNum.Value to find the event source, so it has to match the marker
        // subscribed in OnEnter.
        MarkerObjectsBehaviour.Event(MarkerNum.Value).OnDetectedChanged -= OnDetectedChanged;
    }
}
