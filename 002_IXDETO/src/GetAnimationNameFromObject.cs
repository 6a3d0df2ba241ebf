/*
 * Writes into nameStorage the name of the animation state at position animationIndex in the
 * enumeration order of the source object's Animation, then finishes. A missing object or
 * Animation, or an index that matches no state, leaves nameStorage unchanged.
 */
using UnityEngine;
using Helpers;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Animation)]
public class GetAnimationNameFromObject : FsmStateAction {

    public FsmGameObject sourceGameObject;
    public FsmInt animationIndex;
    public FsmString nameStorage;

    public GetAnimationNameFromObject() {}

    public override void Reset() {}

    public override void OnEnter() {
        Do();
        Finish();
    }

    void Do() {

        var go = sourceGameObject.Value;

        if (go == null) {
            return;
        }
        if (go.GetComponent<Animation>() == null) {
            return;
        }

        if (go.GetComponent<Animation>().GetClipCount() < animationIndex.Value) {
            return;
        }

        var countIndex = 0;

        // States are counted in enumeration order, so index 0 names the first state enumerated.
        foreach(AnimationState animState in go.GetComponent<Animation>()) {

            if (countIndex == animationIndex.Value) {
                nameStorage.Value = animState.name;
                return;
            }
            countIndex++;
        }
    }
}
