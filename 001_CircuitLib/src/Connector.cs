/*
 * Builds Connection objects from element and cleat pairs.
 */
using CircuitLib;

public class Connector
{
    public Connection Connect(Element a, Element.Cleat aCleat, Element b, Element.Cleat bCleat)
    {
        return new Connection
        {
            A = new Connection.CleatInfo { Element = a, Cleat = aCleat },
            B = new Connection.CleatInfo { Element = b, Cleat = bCleat }
        };
    }

    public Connection Connect(Element a, Element b)
    {
        // Default wiring joins a's B cleat to b's A cleat, so a chain enters each element at A and
        // leaves at B.
        return Connect(a, a.B, b, b.A);
    }
}
