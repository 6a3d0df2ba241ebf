/*
 * PlayMaker action that sets the active state of two stage objects and the GUI from three FSM
 * bools on entry, then finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Custom")]
public class StageScript_L0825 : FsmStateAction
{
	public GameObject StageOwn;
	public GameObject StageTwo;
	public GameObject GUI;
	public FsmBool ActivateStageOwn;
	public FsmBool ActivateStageTwo;
	public FsmBool ActivateGUI;
	
    public override void OnEnter()
    {
        StageOwn.SetActive(ActivateStageOwn.Value);
		StageTwo.SetActive(ActivateStageTwo.Value);
		GUI.SetActive(ActivateGUI.Value);
		
        Finish();
    }
}
