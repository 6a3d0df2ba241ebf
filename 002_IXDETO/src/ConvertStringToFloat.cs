using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Custom")]
public class ConvertStringToFloat : FsmStateAction
{
    public FsmString stringValue;

    public FsmFloat floatValue;

    public override void OnEnter()
    {
        // float.Parse uses the current culture and throws on empty or non-numeric text, so Finish
        // is not reached.
        floatValue.Value = float.Parse(stringValue.Value);
        Finish();
    }
}
