/*
 * Builds one circuit, a battery through a closed switch into a lamp and then a 6 Ohm and a 3 Ohm
 * resistor in parallel back to the battery's B cleat, and checks the values that Calculator and
 * the Test solver steps leave on the elements. Circuit puts new elements in the fields and then
 * calls Wire, which connects whatever the fields hold, so calling Wire alone rewires the same
 * elements after one of them is changed.
 */
using System.Collections.Generic;
using CircuitLib;
using UnityEngine;
using Xunit;

// Job 3: whole-circuit calculation; job 23: the playground's solver path gives the same values.
public class WholeCircuitTests
{
    Battery battery;
    Switcher switcher;
    Lamp lamp;
    Resistor r1, r2;

    List<Connection> Circuit()
    {
        battery = new Battery(0, 6, 0) { Name = "B" };
        battery.A.Status = Element.Cleat.CleatStatus.POSITIVE;
        battery.B.Status = Element.Cleat.CleatStatus.NEGATIVE;
        switcher = new Switcher(0) { Name = "S", IsSwitched = true };
        lamp = new Lamp(4, 8) { Name = "L" };
        r1 = new Resistor(6) { Name = "R1" };
        r2 = new Resistor(3) { Name = "R2" };
        return Wire();
    }

    List<Connection> Wire()
    {
        var c = new Connector();
        return new List<Connection>
        {
            c.Connect(battery, battery.A, switcher, switcher.A),
            c.Connect(switcher, switcher.B, lamp, lamp.A),
            c.Connect(lamp, lamp.B, r1, r1.A),
            c.Connect(lamp, lamp.B, r2, r2.A),
            // the branches join at the battery, which the playground always puts on A
            c.Connect(battery, battery.B, r1, r1.B),
            c.Connect(battery, battery.B, r2, r2.B),
        };
    }

    /// <summary>
    /// 6 and 3 Ohm in parallel give 2 Ohm, and with the lamp's 4 Ohm the loop has 6 Ohm at 1 A, so
    /// 6 V. That leaves 4 V on the lamp and 2 V on each branch, 1/3 A through R1 and 2/3 A through
    /// R2. A power of 4 W against the 8 passed to the lamp matches Capacity 0.5.
    /// </summary>
    void AssertOhmsLaw()
    {
        Assert.Equal(4, lamp.Voltage, 3);
        Assert.Equal(1, lamp.Amperage, 3);
        Assert.Equal(2, r1.Voltage, 3);
        Assert.Equal(1f / 3, r1.Amperage, 3);
        Assert.Equal(2, r2.Voltage, 3);
        Assert.Equal(2f / 3, r2.Amperage, 3);
        Assert.Equal(4, lamp.Power, 3);
        Assert.Equal(0.5f, lamp.Capacity, 3);
    }

    [Fact]
    public void CalculatorSolvesTheWholeCircuit()
    {
        EngineHost.Reset();
        new Calculator().Calculate(Circuit());
        AssertOhmsLaw();
    }

    [Fact]
    public void TheSolverStepsGiveTheSameValues()
    {
        EngineHost.Reset();
        var conns = Circuit();
        string message;
        Assert.True(TestCircuitGenerator.NormalizeCleat(conns, out message));
        Assert.Equal(Test.CalculateResult.SUCCESS, Test.Calculate(conns, out message));
        Test.CalculateParams(conns);
        AssertOhmsLaw();
    }

    [Fact]
    public void AnOpenSwitchLeavesTheCircuitIncomplete()
    {
        EngineHost.Reset();
        var conns = Circuit();
        new Calculator().Calculate(conns);
        // The same elements are rewired with the switch open, and every value is expected to fall
        // to zero.
        switcher.IsSwitched = false;
        new Calculator().Calculate(Wire());
        Assert.Equal(0, lamp.Voltage);
        Assert.Equal(0, lamp.Power);
        Assert.Equal(0, r2.Amperage);

        conns = Circuit();
        switcher.IsSwitched = false;
        string message;
        TestCircuitGenerator.NormalizeCleat(conns, out message);
        Assert.Equal(Test.CalculateResult.INCOMPLETE_CIRCUIT, Test.Calculate(conns, out message));
        conns = Circuit();
        // Dropping every connection whose A side is the battery leaves the solver with no source.
        conns.RemoveAll(x => x.A.Element == battery);
        Assert.Equal(Test.CalculateResult.THERE_IS_NOT_SOURCE, Test.Calculate(conns, out message));
    }
}
