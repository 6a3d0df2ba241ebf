using UnityEngine;
using HutongGames.PlayMaker;
using System.Globalization;

[ActionCategory("Custom")]
public class ConvertStringToFloat : FsmStateAction
{
    public FsmString stringValue;

    public FsmFloat floatValue;

    public override void OnEnter()
    {
        // A decimal comma reads as a point; text that is not a number gives 0.
        float value;
        float.TryParse(stringValue.Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        floatValue.Value = value;
        Finish();
    }
}
