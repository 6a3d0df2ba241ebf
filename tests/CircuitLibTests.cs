/*
 * Checks the circuit library piece by piece. First come the values that serial, parallel, rheostat
 * and switch elements derive from resistance and voltage, and cleat polarity. Then, on a
 * battery-switch-lamp loop that the constructor builds anew for each test, it checks the
 * connection queries, redundancy, parallel priorities and cleat normalization. No EngineHost state
 * is touched here.
 */
using System.Collections.Generic;
using CircuitLib;
using CircuitLIbrary;
using CircuitLIbrary.Elements;
using Xunit;

// Job 1: element values.
public class ElementValuesTests
{
    [Fact]
    public void SerialAndParallelCombineResistanceAndSplitTheVoltage()
    {
        var r1 = new Resistor(6) { Name = "R1" };
        var r2 = new Resistor(3) { Name = "R2" };
        var parallel = new ParallelElement { Elements = new List<Element> { r1, r2 } };
        var lamp = new Lamp(4, 4) { Name = "L" };
        var serial = new SerialElement { Start = lamp, End = parallel };

        // Setting the outer voltage spreads it: 6 and 3 Ohm in parallel give 2 Ohm, plus the
        // lamp's 4 gives 6, so 6 V drives 1 A. That leaves 4 V on the lamp and 2 V on R1 (1/3 A).
        // The name joins serial parts with -> and parallel parts with a colon.
        serial.Voltage = 6;

        Assert.Equal(2, parallel.Resistance, 4);
        Assert.Equal(6, serial.Resistance, 4);
        Assert.Equal(4, lamp.Voltage, 4);
        Assert.Equal(2, r1.Voltage, 4);
        Assert.Equal(1f / 3, r1.Amperage, 4);
        Assert.Equal(1, parallel.Amperage, 4);
        Assert.Equal(1, serial.Amperage, 4);
        Assert.Equal("[L->[R1:R2]]", serial.Name);
        Assert.Equal(4, lamp.Power, 4);
        Assert.Equal(1, lamp.Capacity, 4);

        // A tiny end (an ammeter after 9 Ohm) carries the loop's current too.
        var ammeter = new Ammeter(0.00001f, 0, 0);
        // 4.5 V over 9.00001 Ohm gives almost exactly 0.5 A, and the end element reports that
        // current too.
        new SerialElement { Start = new Resistor(9), End = ammeter }.Voltage = 4.5f;
        Assert.Equal(0.5f, ammeter.Amperage, 3);
    }

    [Fact]
    public void ReostatClampsItsResistanceToItsBounds()
    {
        // Reostat(20, 1, 10) starts at 10 Ohm, 0.5 is raised to the bound 1, and 4 Ohm at 2 V
        // gives 0.5 A.
        var reostat = new Reostat(20, 1, 10);
        Assert.Equal(10, reostat.Resistance);
        reostat.CurrentResistance = 0.5f;
        Assert.Equal(1, reostat.Resistance);
        reostat.CurrentResistance = 4;
        reostat.Voltage = 2;
        Assert.Equal(0.5f, reostat.Amperage);
    }

    [Fact]
    public void ZeroResistanceIsRaisedSoCurrentStaysFinite()
    {
        var wire = new Switcher(0) { Voltage = 1 };
        // Only finiteness is checked: a 0 Ohm switch at 1 V must not give infinite current.
        Assert.True(wire.Resistance > 0);
        Assert.False(float.IsInfinity(wire.Amperage));
    }

    [Fact]
    public void PolarityNeedsOnePositiveAndOneNegativeCleat()
    {
        var r = new Resistor(1) { Name = "R" };
        // With no cleat set, or two of the same sign, CleatSetted is false; one of each sign sets
        // it. A cleat prints as element name and cleat letter. Asking for the other cleat of a
        // foreign cleat gives null.
        Assert.False(r.CleatSetted);
        Assert.Null(r.GetPositiveCleat());
        r.A.Status = Element.Cleat.CleatStatus.NEGATIVE;
        r.B.Status = Element.Cleat.CleatStatus.NEGATIVE;
        Assert.False(r.CleatSetted);
        r.B.Status = Element.Cleat.CleatStatus.POSITIVE;
        Assert.True(r.CleatSetted);
        Assert.Same(r.B, r.GetPositiveCleat());
        Assert.Equal("R-A", r.GetNegativeCleat().ToString());
        Assert.Null(r.GetOtherCleat(new Element.Cleat()));
    }
}

// Job 2: connections and their queries, on a battery-switch-lamp loop.
public class ConnectionQueriesTests
{
    readonly Battery battery = new Battery(0, 6, 0) { Name = "B" };
    readonly Switcher switcher = new Switcher(0) { Name = "S" };
    readonly Lamp lamp = new Lamp(4, 4) { Name = "L" };
    readonly Connection toSwitch, toLamp, back;
    readonly List<Connection> conns;

    public ConnectionQueriesTests()
    {
        // The battery's A is positive and every other element's A is negative. The two-argument
        // Connect between switch and lamp names no cleats, yet its connection counts as
        // normalized.
        battery.A.Status = Element.Cleat.CleatStatus.POSITIVE;
        battery.B.Status = Element.Cleat.CleatStatus.NEGATIVE;
        switcher.A.Status = Element.Cleat.CleatStatus.NEGATIVE;
        switcher.B.Status = Element.Cleat.CleatStatus.POSITIVE;
        lamp.A.Status = Element.Cleat.CleatStatus.NEGATIVE;
        lamp.B.Status = Element.Cleat.CleatStatus.POSITIVE;
        var connector = new Connector();
        toSwitch = connector.Connect(battery, battery.A, switcher, switcher.A);
        toLamp = connector.Connect(switcher, lamp);
        back = connector.Connect(lamp, lamp.B, battery, battery.B);
        conns = new List<Connection> { toSwitch, toLamp, back };
    }

    [Fact]
    public void TheLoopIsQueriedFromItsConnections()
    {
        Assert.Same(battery, toSwitch.Source.Element);
        Assert.Same(switcher, toSwitch.Consumer.Element);
        Assert.Same(battery, back.Consumer.Element);
        Assert.True(toLamp.IsNormalized);
        Assert.True(toLamp.After(toSwitch));
        Assert.True(toSwitch.Before(toLamp));
        Assert.False(toSwitch.After(toLamp));

        // The element queries keep list order; output ones have the element as source, input ones
        // as consumer. IsTwoConnectionSerial depends on the order of its arguments.
        Assert.Equal(new[] { toSwitch, back }, CircuitLIbrary.Utils.ConnectionsForElement(conns, battery));
        Assert.Equal(new[] { toSwitch }, CircuitLIbrary.Utils.OutputConnectionsForElement(conns, battery));
        Assert.Equal(new[] { back }, CircuitLIbrary.Utils.InputConnectionsForElement(conns, battery));
        Connection found;
        Assert.True(CircuitLIbrary.Utils.IsBatteryExist(conns, out found));
        Assert.Same(toSwitch, found);
        Assert.True(CircuitLIbrary.Utils.IsTwoConnectionSerial(conns, toSwitch, toLamp));
        Assert.False(CircuitLIbrary.Utils.IsTwoConnectionSerial(conns, toLamp, toSwitch));
        Assert.False(toLamp.IsConnectionRedundant(conns));
        Assert.Equal(new Element[] { battery, switcher, lamp }, CircuitLIbrary.Utils.Elements(conns));
        Assert.Equal("[ { B->S }{ S->L }{ L->B }]", CircuitLIbrary.Utils.ConnectionsToString(conns));
    }

    [Fact]
    public void ABranchThatLeadsNowhereIsRedundant()
    {
        var dangling = new Resistor(1) { Name = "R" };
        dangling.A.Status = Element.Cleat.CleatStatus.NEGATIVE;
        dangling.B.Status = Element.Cleat.CleatStatus.POSITIVE;
        var spur = new Connector().Connect(switcher, switcher.B, dangling, dangling.A);
        conns.Add(spur);

        // The spur makes the switch's B end branch, so toSwitch and toLamp are no longer serial. A
        // list without the battery reports nothing found and gives null.
        Assert.True(spur.IsConnectionRedundant(conns));
        Assert.False(CircuitLIbrary.Utils.IsTwoConnectionSerial(conns, toSwitch, toLamp));
        Connection none;
        Assert.False(CircuitLIbrary.Utils.IsBatteryExist(new List<Connection> { toLamp }, out none));
        Assert.Null(none);
    }

    [Fact]
    public void ParallelPrioritiesAreHandedOutOnceAndCleared()
    {
        // Priorities count up from 1, and asking again for toLamp returns its 1 rather than a new
        // number. Once back is zeroed, toLamp holds the maximum. SetAllPassStatus clears the pass
        // mark and, as the final 0 shows, toLamp's priority as well.
        Assert.Equal(1, ConnectionUtils.SetMaxStartParallelPriority(conns, toLamp));
        Assert.Equal(2, ConnectionUtils.SetMaxStartParallelPriority(conns, back));
        Assert.Equal(1, ConnectionUtils.SetMaxStartParallelPriority(conns, toLamp));
        Assert.Same(back, ConnectionUtils.ConnectionWithMaxStartParallelPriority(conns));

        ConnectionUtils.SetZeroParallelPriority(conns, back);
        Assert.Same(toLamp, ConnectionUtils.ConnectionWithMaxStartParallelPriority(conns));

        toLamp.MarkAsPassed = true;
        CircuitLIbrary.Utils.SetAllPassStatus(conns, false);
        Assert.False(toLamp.MarkAsPassed);
        Assert.Equal(0, ConnectionUtils.MaxStartParallelPriority(conns));
    }

    [Fact]
    public void NormalizeCleatGivesTheUnsetEndTheOppositePolarity()
    {
        var r = new Resistor(1) { Name = "R" };
        var wire = new Connector().Connect(lamp, lamp.B, r, r.B);

        // With lamp.B positive, the resistor's B end becomes negative and its A positive, and the
        // lamp stays the source.
        CircuitLIbrary.Utils.NormalizeCleat(wire);

        Assert.Equal(Element.Cleat.CleatStatus.NEGATIVE, r.B.Status);
        Assert.Equal(Element.Cleat.CleatStatus.POSITIVE, r.A.Status);
        Assert.Same(lamp, wire.Source.Element);
        Assert.Same(r, wire.Consumer.Element);
    }
}
