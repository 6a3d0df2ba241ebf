/*
 * Bridges L0806_Controller's three build callbacks into PlayMaker events. On entering a state, the
 * action picks one controller delegate field by CurrentOption and attaches a lambda that calls
 * SendEvent with the matching FsmEvent. On exit it hands that same lambda, with the field passed
 * by ref, to CheckAndRemoveDelegate.
 */
using System;
using HutongGames.PlayMaker;
using Random = UnityEngine.Random;

[ActionCategory("L0806")]
public class L0806_Actions : BasePlaygroundLabsActions
{
    public L0806_Controller Controller;
    /// <summary>
    /// Chooses which build callback this action instance listens to. OnEnter and OnExit both switch
    /// on it, so it must stay unchanged while the state is active; otherwise OnExit targets a
    /// different field.
    /// </summary>
    public Option CurrentOption;

    public enum Option
    {
        WaitFirstBuild,
        WaitSecondBuild,
        WaitThirdBuild
    }

    public FsmEvent OnFirstBuildEvent;
    public FsmEvent OnSecondBuildEvent;
    public FsmEvent OnThirdBuildEvent;

    /// <summary>
    /// The attached lambdas are kept so OnExit can pass the exact instance that OnEnter subscribed.
    /// </summary>
    private Action firstBuildDelegate;
    private Action secondBuildDelegate;
    private Action thirdBuildDelegate;

    public override void OnEnter()
    {
        switch (CurrentOption)
        {
            case Option.WaitFirstBuild:
                firstBuildDelegate = () =>
                {
                    SendEvent(OnFirstBuildEvent);
                };
                Controller.OnFirstBuild += firstBuildDelegate;
                break;

            case Option.WaitSecondBuild:
                secondBuildDelegate = () =>
                {
                    SendEvent(OnSecondBuildEvent);
                };
                Controller.OnSecondBuild += secondBuildDelegate;
                break;

            case Option.WaitThirdBuild:
                thirdBuildDelegate = () =>
                {
                    SendEvent(OnThirdBuildEvent);
                };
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
