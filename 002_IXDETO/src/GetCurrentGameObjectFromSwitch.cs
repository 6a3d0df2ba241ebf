/*
 * Stores the object that the ObjectSwitcher reports from GetActiveGameObject in storeResult, then
 * finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("CustomActions")]
public class GetCurrentGameObjectFromSwitch : FsmStateAction {

    [RequiredField]
    public ObjectSwitcher oSwitcher;
    [RequiredField]
    [UIHint(UIHint.Variable)]
    public FsmGameObject storeResult;

    public GetCurrentGameObjectFromSwitch() {
    }

    public override void OnEnter() {
        storeResult.Value = oSwitcher.GetActiveGameObject();
        Finish();
    }
}
