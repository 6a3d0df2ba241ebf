using System.Collections.Generic;

public class Calculator
{
    /// <summary>
    /// Solves the circuit the way the playground does: normalises the cleats, reduces the wiring
    /// (TestCircuitGenerator, Test) and sets the voltage, so every element of a closed circuit has
    /// its voltage and current. The list is reduced in place; every element but the battery is
    /// zeroed first, so an open circuit leaves them at 0.
    /// </summary>
    public void Calculate(List<Connection> connections)
    {
        foreach (var conn in connections)
        {
            if (!(conn.A.Element is CircuitLib.Battery)) conn.A.Element.Voltage = 0;
            if (!(conn.B.Element is CircuitLib.Battery)) conn.B.Element.Voltage = 0;
        }
        string message;
        if (TestCircuitGenerator.NormalizeCleat(connections, out message)
            && Test.Calculate(connections, out message) == Test.CalculateResult.SUCCESS)
        {
            Test.CalculateParams(connections);
        }
    }
}
