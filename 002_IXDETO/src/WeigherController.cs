/*
 * PlayMaker action that gets the Weigher on its owner target, picks its SpLeft or SpRight
 * scalepan, then adds a copy of TargetGameObject's Rigidbody, removes a weight of equal mass,
 * clears the pan or stores its Mass in Weight, and finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("CustomActions")]
public class WeigherController : FsmStateAction
{
	public FsmGameObject TargetGameObject;
	public FsmOwnerDefault Weigher;
	public enum SpActions{Add, Remove, Clear, GetWeight}
	public enum TargetScalepan{Left, Right}
	public FsmFloat Weight;

	private Weigher weigher;
	public SpActions currentAction;
	public TargetScalepan targetScalepan;

	public override void OnEnter ()
	{
		this.weigher = Fsm.GetOwnerDefaultTarget(this.Weigher).GetComponent<Weigher>();
		// Starts as the left pan so any unmatched targetScalepan still has a scalepan.
		Scalepan sp = weigher.SpLeft;
		switch (targetScalepan) {
		case TargetScalepan.Left:
			sp = weigher.SpLeft;
			break;
		case TargetScalepan.Right:
			sp = weigher.SpRight;
			break;
		default:
			break;
		}
		switch (currentAction) {
		case SpActions.Add:
			sp.AddWeight(TargetGameObject.Value.GetComponent<Rigidbody>());
			break;
		case SpActions.Remove:
			sp.RemoveWeight(TargetGameObject.Value.GetComponent<Rigidbody>());
			break;
		case SpActions.Clear:
			sp.ClearList();
			break;
		case SpActions.GetWeight:
			Weight.Value = sp.Mass;
			break;
		}
		Finish();
	}
}
