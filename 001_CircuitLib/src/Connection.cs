/*
 * Describes one wire between two element cleats. Which end is the source and which the consumer is
 * read from the cleat marks on every call, so the direction follows later polarity changes. The
 * pass mark and the priority number are scratch state that Utils.SetAllPassStatus resets together.
 */
using CircuitLib;
using CircuitLIbrary;
using System.Collections.Generic;
using System.Linq;

public class Connection
{
    public bool MarkAsPassed = false;
    public CleatInfo A {get; set;}
    public CleatInfo B {get; set;}

    public string Name
    {
        get {
            return "{ " + Source.Element.Name + "->" + Consumer.Element.Name + " }";
        }
    }

    public CleatInfo Source
    {
        get
        {
            // With A marked POSITIVE the source is A, otherwise B; e.g. A marked NEGATIVE makes B
            // the source and, below, A the consumer.
            return A.Cleat.Status == Element.Cleat.CleatStatus.POSITIVE ? A : B;
        }
    }

    public CleatInfo Consumer
    {
        get
        {
            return A.Cleat.Status != Element.Cleat.CleatStatus.NEGATIVE ? B : A;
        }
    }

    public bool IsNormalized
    {
        get
        {
            // Holds when the elements at both ends each have opposite marks on their two cleats.
            return Source.Element.CleatSetted && Consumer.Element.CleatSetted;
        }
    }

    public int IsStartParallelConnectionPriority {get; set;}

    public bool IsConnectionRedundant(List<Connection> conns, List<Connection> alreadyChecked = null)
    {
        if(alreadyChecked == null)
        {
            alreadyChecked = new List<Connection>();
        }
        // alreadyChecked is shared by the whole recursion and grows on each call, so a loop of
        // wires ends instead of recursing forever.
        alreadyChecked.Add(this);

        List<Connection> outputConns = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, Consumer.Element);
        List<Connection> inputConns = CircuitLIbrary.Utils.InputConnectionsForElement(conns, Source.Element);

        // A consumer with no wire leading onward, or a source with nothing feeding it, makes this
        // wire a dead end, reported as redundant.
        if(outputConns.Count == 0 || inputConns.Count == 0)
        {
            return true;
        } else {
            List<Connection> uncheckedOutputConns = outputConns.FindAll(x => !alreadyChecked.Contains(x)).ToList();
            if(uncheckedOutputConns.Count == 0)
            {
                // Every onward wire has already been visited, so the walk has closed a loop and
                // the wire is kept.
                return false;
            } else {
                bool isTrueForAll = uncheckedOutputConns.TrueForAll(x => x.IsConnectionRedundant(conns, alreadyChecked));
                if(isTrueForAll)
                {
                    return true;
                } else {
                    return uncheckedOutputConns.TrueForAll(x => x.IsConnectionRedundant(conns, alreadyChecked));
                }
            }
        }
    }

    public CleatInfo InfoByElement(Element element)
    {
        // Null when the element is on neither end.
        return element == A.Element ? A : (element == B.Element ? B : null);
    }

    public CleatInfo OtherElementInfo(Element element)
    {
        return element == A.Element ? B : A;
    }

    public bool After(Connection conn)
    {
        return conn.Consumer.Element == Source.Element;
    }

    public bool Before(Connection conn)
    {
        return Consumer.Element == conn.Source.Element;
    }

    public class CleatInfo
    {
        public Element Element {get; set;}
        public Element.Cleat Cleat {get; set;}
    }
}
