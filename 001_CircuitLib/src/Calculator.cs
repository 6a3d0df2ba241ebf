using System.Collections.Generic;

public class Calculator
{
    /// <summary>
    /// Solves the circuit the way the playground does: normalises the cleats, reduces the wiring
    /// (TestCircuitGenerator, Test) and sets the voltage, so every element of a closed circuit has
    /// its voltage and current. The list is reduced in place; an open circuit leaves the values as
    /// they were.
    /// </summary>
    public void Calculate(List<Connection> connections)
    {
        string message;
        if (TestCircuitGenerator.NormalizeCleat(connections, out message)
            && Test.Calculate(connections, out message) == Test.CalculateResult.SUCCESS)
        {
            Test.CalculateParams(connections);
        }
    }
}
