/*
 * Builds FSMs in code with AddState and AddTransition on a PlayMakerFSM and lets EngineHost steps
 * run them. The tests check that the project's actions write into FSM variables and fire the
 * events that move the active state. The variables come from fsm.Variables, so the actions and the
 * asserts share the same FsmFloat and FsmString objects.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// Job 45: the project's PlayMaker actions run as actions of FSM states, built in code on a PlayMakerFSM on the engine loop.
public class PlayMakerActionsTests
{
    [Fact]
    public void ArithmeticActionsComputeFinishAndTakeFinishedTransitions()
    {
        EngineHost.Reset();
        var fsm = new GameObject("Lever").AddComponent<PlayMakerFSM>().Fsm;
        var force = fsm.Variables.GetFsmFloat("force");
        var rounded = fsm.Variables.GetFsmFloat("rounded");
        var text = fsm.Variables.GetFsmString("text");
        fsm.AddState("Divide", new DivFloatToFloat { dividend = 10f, divisor = 3f, result = force });
        fsm.AddState("Round", new FloatRound { floatVariable = force, storeFloatResult = rounded, storeStringResult = text });
        fsm.AddState("Done");
        fsm.AddTransition("Divide", "FINISHED", "Round");
        fsm.AddTransition("Round", "FINISHED", "Done");

        // No state is active until the first step starts the FSM.
        Assert.Null(fsm.ActiveStateName);
        EngineHost.Step();

        // A single step runs Divide and Round and follows both FINISHED transitions to Done.
        Assert.Equal("Done", fsm.ActiveStateName);
        Assert.Equal(10f / 3f, force.Value);
        // 10/3 = 3.333… rounded to two places gives 3.33. The string result uses the culture's F2
        // form.
        Assert.Equal(3.33f, rounded.Value);
        Assert.Equal(3.33f.ToString("F2"), text.Value);
    }

    [Fact]
    public void StandaloneCheckSendsItsEventAndTheFsmFollowsIt()
    {
        EngineHost.Reset();
        var owner = new GameObject("logic").AddComponent<PlayMakerFSM>();
        var fsm = owner.Fsm;
        fsm.AddState("Check", new StandaloneCheck { OnStandalone = new FsmEvent("STANDALONE"), OnNonStandalone = new FsmEvent("MOBILE") });
        var input = fsm.Variables.GetFsmFloat("input");
        var output = fsm.Variables.GetFsmFloat("output");
        input.Value = 2.7f;
        // With decimalPlaces None and everyFrame set, 2.7 rounds to 3, and after input changes to
        // 4.2 the next step gives 4.
        fsm.AddState("Desktop", new FloatRound { floatVariable = input, storeFloatResult = output, decimalPlaces = FloatRound.Operation.None, everyFrame = true });
        fsm.AddState("Mobile");
        fsm.AddState("Menu");
        fsm.AddTransition("Check", "STANDALONE", "Desktop");
        fsm.AddTransition("Check", "MOBILE", "Mobile");
        fsm.AddTransition("Desktop", "OPEN_MENU", "Menu");

        // On the test host the check takes the STANDALONE branch.
        EngineHost.Run(3);
        Assert.Equal("Desktop", owner.ActiveStateName);
        Assert.Equal(3f, output.Value);
        input.Value = 4.2f;
        EngineHost.Step();
        Assert.Equal("Desktop", owner.ActiveStateName);
        Assert.Equal(4f, output.Value);

        // An event with no transition from the active state leaves that state in place.
        owner.SendEvent("NOT_WIRED");
        Assert.Equal("Desktop", owner.ActiveStateName);
        owner.SendEvent("OPEN_MENU");
        Assert.Equal("Menu", owner.ActiveStateName);
    }
}
