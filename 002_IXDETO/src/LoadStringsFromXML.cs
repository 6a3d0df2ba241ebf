/*
 * Reloads the StringInitializator singleton, then sets each string variable of the owning FSM
 * whose name matches a loaded key to that string's Value. String variables with no matching key
 * keep their values.
 */
using System;
using HutongGames.PlayMaker;
using System.Linq;

[ActionCategory("CustomActions")]
public class LoadStringsFromXML : FsmStateAction {

    public LoadStringsFromXML() {
    }

    public override void OnEnter() {

        FillFieldsFromXML();
        Finish();
    }


    public void FillFieldsFromXML() {

        // Reload runs before the keys are read, so both the keys and the values below come from
        // the reloaded set.
        MonoSingleton<StringInitializator>.instance.Reload();

        var stringVariables = Fsm.Variables.StringVariables;

        var keys = MonoSingleton<StringInitializator>.instance.GetStringsKeys();

        foreach (var item in stringVariables) {

            if (keys.Contains(item.Name)) {
                item.Value = MonoSingleton<StringInitializator>.instance.GetStringById(item.Name).Value;
            }
        }
    }
}
