/*
 * Writes text into the TextMesh of the owner-default target, once on enter or every frame when
 * everyFrame is set. A missing target or TextMesh turns each write into a no-op.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("CustomActions")]
public class Set3dText : FsmStateAction {

    [RequiredField]
    [CheckForComponent(typeof(TextMesh))]
    public FsmOwnerDefault gameObject;
    public FsmString text;

    public bool everyFrame;

    public Set3dText() {}

    public override void Reset() {
        gameObject = null;
        // Reset leaves everyFrame as it is; only the target and the text are cleared.
        text = string.Empty;
    }

    public override void OnEnter() {

        DoSetGUIText();

        if (!everyFrame) {
            Finish();
        }    
    }

    public override void OnUpdate() {
        DoSetGUIText();
    }

    void DoSetGUIText() {
        GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
        if (go != null && go.GetComponent<TextMesh>() != null) {
            go.GetComponent<TextMesh>().text = text.Value;
        }
    }
}
