/*
 * Tells the ObjectSwitcher on SwitcherGameObject to make ObjectToSet its active object. If that
 * component is missing, it logs a warning instead, and it finishes either way.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("CustomActions")]
public class SetGameObjectAsCurrent : FsmStateAction {

    public FsmGameObject SwitcherGameObject;
    public FsmGameObject ObjectToSet;

    public SetGameObjectAsCurrent() : base() {}

    public override void OnEnter() {

        var switcher = SwitcherGameObject.Value.GetComponent<ObjectSwitcher>();

        if (!switcher) {
            Debug.LogWarning(SwitcherGameObject.Value.name + " doesn't have component ObjectSwitcher");
        }
        else {
            switcher.SetActive(ObjectToSet.Value);
        }

        Finish();
    }
}
