/*
 * Gives polarity to the cleats of a connection list, starting from the battery. NormalizeCleat
 * first checks that the battery element has wires both in and out. It then calls
 * NormalizeConnection over the whole list repeatedly, each pass spreading polarity outward from
 * elements that are already set, until a pass sets nothing. Connections that are still not
 * normalized are then removed from the list. NewCalculate is a narrower probe that sets polarity
 * only on the wires around the battery connection's consumer element, logs every cleat and returns
 * false.
 */
using System;
using System.Collections.Generic;
using CircuitLib;
using CircuitLIbrary;
using UnityEngine;

public class TestCircuitGenerator : MonoBehaviour
{
    public static bool NewCalculate(List<Connection> allConnections)
    {
        Connection battery;
        var isBatteryExist = CircuitLIbrary.Utils.IsBatteryExist(allConnections, out battery);
        if (!isBatteryExist)
        {
            return false;
        }

        // The consumer end of the battery connection is fixed as negative before its neighbours
        // are set.
        battery.Consumer.Cleat.Status = Element.Cleat.CleatStatus.NEGATIVE;

        var startElement = battery.Consumer.Element;

        var startConns = CircuitLIbrary.Utils.ConnectionsForElement(allConnections, startElement);

        foreach (var conn in startConns)
        {
            var infoCurrentElement = conn.InfoByElement(startElement);

            // Only cleats still at NOT_DEFINE are changed, so a wire end that already has a
            // polarity keeps it.
            if (infoCurrentElement.Cleat.Status == Element.Cleat.CleatStatus.NOT_DEFINE)
            {
                infoCurrentElement.Cleat.Status = Element.Cleat.CleatStatus.POSITIVE;

                var infoOtherElement = conn.OtherElementInfo(startElement);

                infoOtherElement.Cleat.Status = Element.Cleat.CleatStatus.NEGATIVE;
            }
        }

        foreach (var conn in allConnections)
        {
            Debug.LogWarning(conn.A.Cleat.Status + " : " + conn.A.Element.Name + "\t" + conn.B.Cleat.Status + " : " + conn.B.Element.Name);
        }

        // Returns false in every case, including after it has set cleats.
        return false;
    }

    public static bool NormalizeCleat(List<Connection> conns, out string message)
    {
        Debug.LogWarning("START NORMALIZE CLEAT : " + CircuitLIbrary.Utils.ConnectionsToString(conns));
        Connection battery;
        var batteryExist = CircuitLIbrary.Utils.IsBatteryExist(conns, out battery);
        if (!batteryExist)
        {
            message = "Источник питания не найден";
            return false;
        }

        Debug.LogWarning("BATTERY FIND = " + battery.Name);

        Battery element;
        // The element is cast from whichever end of the battery connection is a Battery.
        if (battery.A.Element is Battery)
        {
            element = (Battery)battery.A.Element;
        }
        else
        {
            element = (Battery)battery.B.Element;
        }
        
        var inputsBatteryConns = CircuitLIbrary.Utils.InputConnectionsForElement(conns, element);
        var outputsBatterConns = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, element);

        // The battery must have at least one wire in and one wire out; otherwise it is reported as
        // not closed.
        if (inputsBatteryConns.Count == 0 || outputsBatterConns.Count == 0)
        {
            message = "Источник питания не замкнут";
            return false;
        }

        CircuitLIbrary.Utils.SetAllPassStatus(conns, false);
        var passAsFalse = conns.FindAll((x) => !x.IsNormalized);
        Debug.LogWarning("Failure before normalize = " + CircuitLIbrary.Utils.ConnectionsToString(passAsFalse));
        var passNormalize = false;

        // A chain can take several passes when a wire is visited before its neighbour is set. The
        // loop ends after the first pass in which no connection reported progress.
        do
        {
            // Marks are cleared each pass so that every connection gets one try per pass.
            CircuitLIbrary.Utils.SetAllPassStatus(conns, false);
            passNormalize = false;
            foreach (var conn in conns)
            {
                if (NormalizeConnection(conn))
                {
                    passNormalize = true;
                }
            }
        } while (passNormalize);

        passAsFalse = conns.FindAll((x) => !x.IsNormalized);
        // Removal shrinks the caller's list, so later steps see only normalized connections.
        conns.RemoveAll((x) => !x.IsNormalized);
        message = "Клеммы успешно нормализованы : fail " + CircuitLIbrary.Utils.ConnectionsToString(passAsFalse) + " success " + CircuitLIbrary.Utils.ConnectionsToString(conns);

        Debug.LogWarning(message);
        return true;
    }

    /// <summary>
    /// When only one end's element has its cleats set, gives this wire's far cleat the opposite
    /// polarity and that element's other cleat the matching one. Returns true only when exactly one
    /// side was set and the far element ends up set as well.
    /// </summary>
    private static bool NormalizeConnection(Connection target)
    {
        if (target.MarkAsPassed)
        {
            return false;
        }

        if (target.A.Element.CleatSetted && target.B.Element.CleatSetted)
        {
            return false;
        }

        string message = "NormalizeConnection " + target.Name + " : " + target.A.Cleat.Status + " " + target.B.Cleat.Status + "||| ";

        // The mark is set only after the both-set check, so this connection is not tried again in
        // the same pass.
        target.MarkAsPassed = true;

        if (target.A.Element.CleatSetted && !target.B.Element.CleatSetted)
        {
            if (target.A.Cleat == target.A.Element.GetNegativeCleat())
            {
                target.B.Cleat.Status = Element.Cleat.CleatStatus.POSITIVE;
                target.B.Element.GetOtherCleat(target.B.Cleat).Status = Element.Cleat.CleatStatus.NEGATIVE;
            }
            else if (target.A.Cleat == target.A.Element.GetPositiveCleat())
            {
                target.B.Cleat.Status = Element.Cleat.CleatStatus.NEGATIVE;
                target.B.Element.GetOtherCleat(target.B.Cleat).Status = Element.Cleat.CleatStatus.POSITIVE;

            }

            // When A's cleat matches neither polarity, nothing is set and this returns false.
            return target.B.Element.CleatSetted;
        }

        if (target.B.Element.CleatSetted && !target.A.Element.CleatSetted)
        {
            if (target.B.Cleat == target.B.Element.GetNegativeCleat())
            {
                target.A.Cleat.Status = Element.Cleat.CleatStatus.POSITIVE;
                target.A.Element.GetOtherCleat(target.A.Cleat).Status = Element.Cleat.CleatStatus.NEGATIVE;
            }
            else if (target.B.Cleat == target.B.Element.GetPositiveCleat())
            {
                target.A.Cleat.Status = Element.Cleat.CleatStatus.NEGATIVE;
                target.A.Element.GetOtherCleat(target.A.Cleat).Status = Element.Cleat.CleatStatus.POSITIVE;
            }



            Debug.LogWarning(message + " - > " + target.Name + " " + target.A.Cleat.Status + " " + target.B.Cleat.Status);

            return target.A.Element.CleatSetted;
        }

        return false;
    }
}
