/*
 * Turns the circuit controller's build events into PlayMaker events. On entering a state, it
 * subscribes a lambda for the build chosen by CurrentOption, and that lambda sends the matching
 * FsmEvent. On exit, CheckAndRemoveDelegate removes that handler again.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0805")]
public class L0805_Actions : BasePlaygroundLabsActions
{
    public L0805_Controlller Controller;
    public enum Option
    {
        WaitFirstBuild,
        WaitSecondBuild,
        WaitThirdBuild,
    }

    public Option CurrentOption;

    public FsmEvent OnFirstBuildEvent;
    public FsmEvent OnSecondBuildEvent;
    public FsmEvent OnThirdBuildEvent;

    /// <summary>
    /// The lambdas are kept in fields because removal needs the same delegate instance that was
    /// added. CurrentOption must stay the same between OnEnter and OnExit, or a different event's
    /// handler is targeted.
    /// </summary>
    private System.Action firstBuildDelegate;
    private System.Action secondBuildDelegate;
    private System.Action thirdBuildDelegate;


    public override void OnEnter()
    {
        switch (CurrentOption)
        {
            case Option.WaitFirstBuild:
                firstBuildDelegate = () => { SendEvent(OnFirstBuildEvent); };
                Controller.OnFirstBuild += firstBuildDelegate;
                break;
            case Option.WaitSecondBuild:
                secondBuildDelegate = () => { SendEvent(OnSecondBuildEvent); };
                Controller.OnSecondBuild += secondBuildDelegate;
                break;
            case Option.WaitThirdBuild:
                thirdBuildDelegate = () => { SendEvent(OnThirdBuildEvent); };
                Controller.OnThirdBuild += thirdBuildDelegate;
                break;
        }
    }

    public override void OnExit()
    {
        switch (CurrentOption)
        {
            case Option.WaitFirstBuild:
                CheckAndRemoveDelegate(ref Controller.OnFirstBuild, firstBuildDelegate);
                break;
            case Option.WaitSecondBuild:
                CheckAndRemoveDelegate(ref Controller.OnSecondBuild, secondBuildDelegate);
                break;
            case Option.WaitThirdBuild:
                CheckAndRemoveDelegate(ref Controller.OnThirdBuild, thirdBuildDelegate);
                break;
        }
    }
}
