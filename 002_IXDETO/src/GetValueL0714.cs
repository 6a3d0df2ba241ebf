/*
 * A PlayMaker action that copies label text from one of three reflection stage components into FSM
 * string variables, trimming a fixed prefix and suffix from each. OnEnter reads once and finishes
 * unless everyFrame is set, in which case OnUpdate repeats while the state is active. The stage
 * flags are independent, so if several are set, later stages overwrite F1, F2 and FRezult.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Custom")]
public class GetValueL0714 : FsmStateAction
{
    public ReflectionTest Stage1;
    public ReflectionStageTwo Stage2;
    public ReflectionStageThree Stage3;

    public FsmString F1;
    public FsmString F2;
    public FsmString F3;
    public FsmString F4;
    public FsmString FRezult;
    public bool everyFrame;


    public bool StageOwn;
    public bool StageTwo;
    public bool StageThree;

    public override void OnUpdate()
    {
        if (StageOwn)
        {
            F1.Value = RemoveIndex(Stage1.LeftText.text, 3);
            F2.Value = RemoveIndex(Stage1.RightText.text, 3);
            FRezult.Value = RemoveIndex(Stage1.RezultText.text, 2);
        }

        if (StageTwo)
        {
            F1.Value = RemoveIndex(Stage2.LeftText.text, 3);
            F2.Value = RemoveIndex(Stage2.RightText.text, 3);
            F3.Value = RemoveIndex(Stage2.BackText.text, 3);
            FRezult.Value = RemoveIndex(Stage2.RezultText.text, 2);
        }
        if (StageThree)
        {
            F1.Value = RemoveIndex(Stage3.LeftText.text, 3);
            F2.Value = RemoveIndex(Stage3.RightText.text, 3);
            F3.Value = RemoveIndex(Stage3.BackText.text, 3);
            F4.Value = RemoveIndex(Stage3.ForwardText.text, 3);
            FRezult.Value = RemoveIndex(Stage3.RezultText.text, 2);
        }
    }

    /// <summary>
    /// Skips startIndex characters, then drops the final two, so "abc12.5xy" with 3 gives "12.5".
    /// Strings shorter than startIndex + 2 throw.
    /// </summary>
    private string RemoveIndex(string str, int startIndex)
    {
        str = str.Substring(startIndex);
        str = str.Remove(str.Length - 2);

        return str;
    }

    public override void OnEnter()
    {
        // With everyFrame off, the action reads once and finishes.
        if (!everyFrame)
        {
            OnUpdate();
            Finish();
        }
    }
}
