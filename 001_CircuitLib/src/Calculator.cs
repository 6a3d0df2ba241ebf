using System.Collections.Generic;

public class Calculator
{
    /// <summary>
    /// Takes the connection list but changes nothing; calling it leaves every element as it was.
    /// </summary>
    public void Calculate(List<Connection> connections)
    {

    }
}
