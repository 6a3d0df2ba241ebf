/*
 * PlayMaker action that, on entering its state, adds a copy of gObj's Rigidbody to the scalepan,
 * removes a weight of equal mass, or clears it, per currentAction, then finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0705")]
public class L0507_ScalepanController : FsmStateAction
{
    public enum SpActions{Add, Remove, Clear}
    public Scalepan scalepan;
	public FsmGameObject gObj;
	public SpActions currentAction;

	public override void OnEnter ()
	{
		switch (currentAction) {
		case SpActions.Add:
			scalepan.AddWeight(gObj.Value.GetComponent<Rigidbody>());
			break;
		case SpActions.Remove:
			scalepan.RemoveWeight(gObj.Value.GetComponent<Rigidbody>());
			break;
		case SpActions.Clear:
			scalepan.ClearList();
			break;
		default:
			break;
		}
		Finish();
	}
}
