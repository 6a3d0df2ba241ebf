/*
 * Calls AddWeight or RemoveWeight on the assigned Weight according to actionType, then finishes in
 * the same frame.
 */
using HutongGames.PlayMaker;

[ActionCategory("CustomActions")]
public class WeightAction : FsmStateAction {

    public enum ActionType {
        Add,
        Remove
    }

    public Weight weight;
    public ActionType actionType;

    public WeightAction() : base() {}

    public override void OnEnter() {

        switch(actionType) {

            case ActionType.Add:
                weight.AddWeight();
                break;
            case ActionType.Remove:
                weight.RemoveWeight();
                break;
        }

        Finish();
    }
}
