/*
 * Steps the ObjectSwitcher on objectSwitcherGO to its next or previous object according to option,
 * then finishes. If the object has no ObjectSwitcher, nothing switches, but the action still
 * finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class ObjectSwitcherActions : FsmStateAction {

    public enum Option {
        SwitchToNext, 
        SwitchToPrevious
    };

    public FsmGameObject objectSwitcherGO;
    public Option option;
    
    public ObjectSwitcherActions() : base() {}

    public override void OnEnter() {

        var objectSwitcher = objectSwitcherGO.Value.GetComponent<ObjectSwitcher>();

        if (objectSwitcher != null) {

            if (option == Option.SwitchToNext) {
                objectSwitcher.ActivateNext();
            }
            else if (option == Option.SwitchToPrevious) {
                objectSwitcher.ActivatePrev();
            }
        }

        Finish();
    }
}
