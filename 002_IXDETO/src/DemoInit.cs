/*
 * Makes the measure, start and up buttons visible through the GUIManager singleton, then finishes
 * in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("CustomGUI")]
public class DemoInit : FsmStateAction {
    public DemoInit() : base() {

    }

    public override void OnEnter() {

        GUIManager.Instance.MeasureButton.SetVisible(true);
        GUIManager.Instance.StartButton.SetVisible(true);
        GUIManager.Instance.UpButton.SetVisible(true);

        Finish();
    }
}
