/*
 * Copies the weight description from the Weigher on the given object into StoreResult and finishes
 * at once.
 */
using HutongGames.PlayMaker;

[ActionCategory("Weigher")]
public class GetWeightsDescription : FsmStateAction {

	public FsmGameObject WeigherGameObject;

	public FsmString StoreResult;
	public override void OnEnter () {

		this.StoreResult.Value = WeigherGameObject.Value.GetComponent<Weigher>().GetDescriptionWeight();
		this.Finish();

	}
}
