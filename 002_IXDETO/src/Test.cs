/*
 * Reduces a wired circuit, given as a list of connections, to a single check of whether it closes
 * around its battery. Calculate moves the battery connection to the front and normalizes each
 * connection's cleats. It then drops the wires of switchers whose IsSwitched is false and of every
 * voltmeter, and prunes dangling chains with SortRedundantConns. After that it runs
 * RecursiveCalculate from the battery again and again: each pass either folds one wire into a
 * SerialElement or folds a group of branches into a ParallelElement, rewriting the shared list in
 * place. This repeats until two connections remain or passes stop changing anything. The caller's
 * list and the elements it references are mutated throughout, and CalculateParams later reads
 * values from the two ends of the battery connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using CircuitLIbrary;
using UnityEngine;

public class Test : MonoBehaviour
{
    public TestCircuitGenerator TestCircuitGenerator;

    /// <summary>
    /// Outcome of Calculate. SHORT_CIRCUIT is returned only when the pass cap is hit, and
    /// INCOMPLETE_CIRCUIT covers every other failure once a battery has been found.
    /// </summary>
    public enum CalculateResult
    {
        SUCCESS,
        THERE_IS_NOT_SOURCE,
        SHORT_CIRCUIT,
        INCOMPLETE_CIRCUIT
    }

    /// <summary>
    /// Result of one RecursiveCalculate pass: NOTHING_ESPECIALLY means the walk changed nothing,
    /// the two COMBINED values mean the list was rewritten mid-walk, and END means only two
    /// connections remain.
    /// </summary>
    public enum RecursiveCalculateResult
    {
        CURRENT_DONT_CONTAINED,
        NOTHING_ESPECIALLY,
        CURRENT_MARKED_AS_PASSED,
        COMBINED_TWO_CONNECTION_IN_SERIAL_ELEMENT,
        COMBINED_TWO_ELEMENT_IN_PARALLEL_ELEMENT,
        END
    }

    /// <summary>
    /// Returns a verdict plus a message for display. The list passed in is reduced in place, so
    /// after a successful call it holds just two connections.
    /// </summary>
    public static CalculateResult Calculate(List<Connection> conns, out string message)
    {
        Connection battery;
        var batteryExist = CircuitLIbrary.Utils.IsBatteryExist(conns, out battery);
        if (!batteryExist)
        {
            message = "Battery NOT EXIST";
            return CalculateResult.THERE_IS_NOT_SOURCE;
        }

        Debug.LogWarning("BATTERY FIND = " + battery.Name);

        //move battery to first position
        conns.Remove(battery);
        // Because removals keep relative order, the battery connection stays at index 0 for as
        // long as it survives, and the final check reads it there as conns[0].
        conns.Insert(0, battery);

        foreach (var conn in conns)
        {
            // Every connection is normalized before the switcher and voltmeter handling, so the
            // input/output lookups used later see consistent cleats.
            CircuitLIbrary.Utils.NormalizeCleat(conn);
        }

        // Removing these wires first means their elements are never walked as branches during
        // reduction.
        HandleConnectionsWithSwitcher(conns);
        HandleConnectionsWithVoltMeter(conns);

        // Dangling chains are removed from conns in place; the returned list is used only for
        // logging.
        var redundantConns = SortRedundantConns(conns);
        Debug.LogWarning("Redundnats = " + CircuitLIbrary.Utils.ConnectionsToString(redundantConns));

        // Holds connections whose consumer element forks into more than one output. The most
        // recent one is taken as the start element when a join is found.
        var probablyStartParallel = new Stack<Connection>();
        var result = RecursiveCalculateResult.NOTHING_ESPECIALLY;
        // counter counts consecutive passes that changed nothing; counterAlgos counts all passes
        // and is compared with the cap.
        var counter = 0;
        var counterAlgos = 0;
        const int MAX_COUNTER_ALGOS = 200;
        // The loop stops after counter reaches the current connection count (for example five
        // unchanged passes in a row with five connections), at the cap of 200 passes, or once the
        // battery connection is no longer in the list.
        do
        {
            // Marks and the fork stack are reset each pass, because a pass that combines something
            // returns early and leaves the marks of a half-finished walk.
            CircuitLIbrary.Utils.SetAllPassStatus(conns, false);
            probablyStartParallel.Clear();

            // Two connections is the end state that the final check expects, so no further pass is
            // run.
            if (conns.Count == 2)
            {
                break;
            }
            // Each pass starts from the battery with no parent connection.
            result = RecursiveCalculate(conns, battery, null, probablyStartParallel);

            if (result == RecursiveCalculateResult.NOTHING_ESPECIALLY)
            {
                counter++;
            }
            else
            {
                // Any other result resets the counter, including CURRENT_MARKED_AS_PASSED, which
                // is returned when the walk reaches an already visited wire.
                counter = 0;
            }


            counterAlgos++;

            Debug.LogWarning(result);

            if (result == RecursiveCalculateResult.NOTHING_ESPECIALLY && conns.Count == 2)
            {
                break;
            }
        } while (counter < conns.Count && counterAlgos < MAX_COUNTER_ALGOS && result != RecursiveCalculateResult.CURRENT_DONT_CONTAINED);

        Debug.LogWarning("RESULT: " + CircuitLIbrary.Utils.ConnectionsToString(conns));

        // Checked first, so a run that hits the cap is reported as a short circuit whatever the
        // last pass returned.
        if (counterAlgos >= MAX_COUNTER_ALGOS)
        {
            message = "короткое замыкание";
            return CalculateResult.SHORT_CIRCUIT;
        }

        // The battery connection itself was removed from the list during reduction.
        if (result == RecursiveCalculateResult.CURRENT_DONT_CONTAINED)
        {
            message = "Цепь не замкнута";
            return CalculateResult.INCOMPLETE_CIRCUIT;
        }

        // Reduction stalled with more than two connections left.
        if (conns.Count != 2)
        {
            message = "Цепь не замкнута";
            return CalculateResult.INCOMPLETE_CIRCUIT;
        }

        // The circuit counts as correct only when the second remaining connection ends at the
        // element the first one starts from.
        if (conns[0].Source.Element == conns[1].Consumer.Element)
        {
            message = "Цепь верная";
            return CalculateResult.SUCCESS;
        }

        message = "Цепь неверная";
        return CalculateResult.INCOMPLETE_CIRCUIT;
    }

    /// <summary>
    /// Logs every element, then sets the voltage of the battery connection's consumer element from
    /// a two-resistance series model of the battery connection's ends.
    /// </summary>
    public static void CalculateParams(List<Connection> conns)
    {
        Debug.LogWarning("CalculateParams");

        Connection battery;
        var batteryExist = CircuitLIbrary.Utils.IsBatteryExist(conns, out battery);
        if (!batteryExist)
        {
            return;
        }

        var elements = CircuitLIbrary.Utils.Elements(conns);
        Debug.LogWarning(battery.Consumer.Element.Resistance);

        foreach (var element in elements)
        {
            Debug.LogWarning(string.Format("{0} RESISTANCE  = {1} VOLTAGE = {2} AMPERAGE = {3}", element.Name, element.Resistance, element.Voltage, element.Amperage));
        }
        // Example: source resistance 1 and consumer resistance 9 give a total of 10. At a source
        // voltage of 10, the amperage is 10 / 10 = 1.
        var totalResistance = battery.Source.Element.Resistance + battery.Consumer.Element.Resistance;
        var totalAmperage = battery.Source.Element.Voltage / totalResistance;

        Debug.LogWarning("TOTAL RESISTANCE = " + totalResistance + " TOTAL AMPERAGE = " + totalAmperage);

        // Continuing the example, the load voltage is 1 * 9 = 9, which is written onto the
        // consumer element.
        var loadVoltage = totalAmperage * battery.Consumer.Element.Resistance;

        battery.Consumer.Element.Voltage = loadVoltage;

        Debug.LogWarning("Set Voltage = " + battery.Consumer.Element.Name + " " + loadVoltage);


        Debug.LogWarning("|||||||||||||||||||||||||||||||||||||||||");
        foreach (var element in elements)
        {
            Debug.LogWarning(string.Format("{0} RESISTANCE  = {1} VOLTAGE = {2} AMPERAGE = {3}", element.Name, element.Resistance, element.Voltage, element.Amperage));
        }
    }

    /// <summary>
    /// Depth-first walk from current along the outputs of its consumer element. It stops at the
    /// first step that reports anything other than NOTHING_ESPECIALLY, so each pass makes at most
    /// one structural change.
    /// </summary>
    public static RecursiveCalculateResult RecursiveCalculate(List<Connection> conns, Connection current, Connection parent, Stack<Connection> probablyStartParallel)
    {
        if (conns.Count == 2)
        {
            return RecursiveCalculateResult.END;
        }

        // At the top level this fires when the battery connection was folded away; deeper calls
        // take their connections from conns itself.
        if (!conns.Contains(current))
        {
            return RecursiveCalculateResult.CURRENT_DONT_CONTAINED;
        }

        // The visited mark keeps cyclic wiring from recursing forever within one pass.
        if (current.MarkAsPassed)
        {
            return RecursiveCalculateResult.CURRENT_MARKED_AS_PASSED;
        }
        current.MarkAsPassed = true;

        var redundantConnection = current.IsConnectionRedundant(conns);

        // When the library reports parent and current as a serial pair, current is folded at once
        // and the pass ends.
        var isTwoConnectionSerial = CircuitLIbrary.Utils.IsTwoConnectionSerial(conns, parent, current);
        if (isTwoConnectionSerial)
        {
            CombineConnectionInSerialElement(conns, current);
            return RecursiveCalculateResult.COMBINED_TWO_CONNECTION_IN_SERIAL_ELEMENT;
        }

        var nextConnections = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, current.Consumer.Element);

        // A fork: current is recorded as the possible start of a parallel group.
        if (nextConnections.Count > 1)
        {
            probablyStartParallel.Push(current);
        }

        var currentInputConnections = CircuitLIbrary.Utils.InputConnectionsForElement(conns, current.Consumer.Element);

        // A join: more than one wire enters current's consumer element, so it is paired with the
        // latest recorded fork. Example: with battery→A, A→R1, A→R2, R1→B and R2→B, the walk
        // pushes battery→A at A, follows A→R1 and R1→B, then sees two inputs at B and combines R1
        // and R2 between A and B.
        if (currentInputConnections.Count > 1)
        {
            // Without a recorded fork, the join is left as it is for this pass.
            if (probablyStartParallel.Count > 0)
            {
                var start = probablyStartParallel.Peek().Consumer.Element;
                var end = current.Consumer.Element;

                var R = CombineElementsInParallelElement(conns, start, end, probablyStartParallel);

                if (R)
                {
                    return RecursiveCalculateResult.COMBINED_TWO_ELEMENT_IN_PARALLEL_ELEMENT;
                }
                return RecursiveCalculateResult.NOTHING_ESPECIALLY;
            }

            return RecursiveCalculateResult.NOTHING_ESPECIALLY;
        }

        // Iterates over a snapshot because a deeper call may add or remove wires in conns.
        foreach (var nextConnection in nextConnections.ToArray())
        {
            var R = RecursiveCalculate(conns, nextConnection, current, probablyStartParallel);

            // Any non-neutral result, including CURRENT_MARKED_AS_PASSED, ends the loop and is
            // passed up unchanged.
            if (R != RecursiveCalculateResult.NOTHING_ESPECIALLY)
            {
                return R;
            }
        }
        return RecursiveCalculateResult.NOTHING_ESPECIALLY;
    }

    /// <summary>
    /// Finds every element fed directly by start that also feeds directly into end. Each match
    /// supplies one branch element plus its input and output wires, and these branches are merged
    /// into one ParallelElement wired from start to end.
    /// </summary>
    public static bool CombineElementsInParallelElement(List<Connection> conns, Element start, Element end, Stack<Connection> probablyStartParallel)
    {
        var endInputConns = CircuitLIbrary.Utils.InputConnectionsForElement(conns, end);
        var startOutputConns = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, start);
        var inputParallelConnections = new List<Connection>();
        var outputParallelConnections = new List<Connection>();
        var parallelElements = new List<Element>();

        foreach (var endInputConn in endInputConns)
        {
            foreach (var startOutputConn in startOutputConns)
            {
                if (startOutputConn.Consumer.Element == endInputConn.Source.Element)
                {
                    parallelElements.Add(startOutputConn.Consumer.Element);
                    inputParallelConnections.Add(startOutputConn);
                    outputParallelConnections.Add(endInputConn);
                }
            }
        }

        // With fewer than two matched branches, a single direct start→end wire counts as a
        // zero-resistance branch. Any other count logs a failure and returns false, leaving the
        // list untouched.
        if (parallelElements.Count < 2)
        {

            var intersect = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, start).Intersect(CircuitLIbrary.Utils.InputConnectionsForElement(conns, end)).ToList();

            if (intersect.Count == 1)
            {
                var nullResisitor = new Resistor(0) { Name = "NullResisitor" };
                parallelElements.Add(nullResisitor);
            }
            else
            {
                Debug.LogError("FAIL " + start.Name + " " + end.Name + " " + CircuitLIbrary.Utils.ConnectionsToString(intersect));
                return false;
            }
        }

        var parallelElement = new ParallelElement() { Elements = parallelElements };
        Debug.LogWarning("\t\tMay be parallel connection by " + start.Name + " and " + end.Name + " CREATE NEW PARALLEL " + parallelElement.Name + " INPUTS = " + CircuitLIbrary.Utils.ConnectionsToString(inputParallelConnections) + " OUTPUTS = " + CircuitLIbrary.Utils.ConnectionsToString(outputParallelConnections));
        Debug.LogWarning("CURRENT RESULT = " + CircuitLIbrary.Utils.ConnectionsToString(conns));

        // Only the first input wire is kept and redirected to the new element; the other input
        // wires are removed. This step reads index 0, so at least one matched branch is needed
        // here.
        var firstInputParallelConn = inputParallelConnections[0];
        inputParallelConnections.Remove(firstInputParallelConn);
        foreach (var inputParallelConnection in inputParallelConnections)
        {
            conns.Remove(inputParallelConnection);
        }

        // The new element gets fresh cleats, with B positive and A negative, so the kept wires can
        // attach by polarity.
        parallelElement.B = new Element.Cleat() { Status = Element.Cleat.CleatStatus.POSITIVE };
        parallelElement.A = new Element.Cleat() { Status = Element.Cleat.CleatStatus.NEGATIVE };
        firstInputParallelConn.Consumer.Element = parallelElement;
        firstInputParallelConn.Consumer.Cleat = parallelElement.GetNegativeCleat();


        // The output side mirrors the input side: the first output wire now leaves from the
        // parallel element's positive cleat.
        var firstOutputParallelConnection = outputParallelConnections[0];
        outputParallelConnections.Remove(firstOutputParallelConnection);
        foreach (var outputParallelConnection in outputParallelConnections)
        {
            conns.Remove(outputParallelConnection);
        }
        firstOutputParallelConnection.Source.Element = parallelElement;
        firstOutputParallelConnection.Source.Cleat = parallelElement.GetPositiveCleat();

        // The fork that opened this group has been consumed, so it is removed from the stack.
        probablyStartParallel.Pop();


        Debug.LogWarning("CURRENT RESULT = " + CircuitLIbrary.Utils.ConnectionsToString(conns));

        return true;
    }

    /// <summary>
    /// Removes dangling chains from conns and returns every connection it removed. Connections
    /// already removed as part of an earlier chain are skipped, and connections classified as ERROR
    /// are left in place.
    /// </summary>
    private static List<Connection> SortRedundantConns(List<Connection> conns)
    {
        Debug.LogWarning("SortRedundantConns");
        var foundRedundant = new List<Connection>();

        foreach (var conn in conns.ToArray())
        {
            if (!foundRedundant.Contains(conn))
            {
                var redundantConnection = conn.IsConnectionRedundant(conns);

                if (redundantConnection)
                {
                    var redundantType = CheckTypeRedundantConnection(conns, conn);

                    if (redundantType == RedundantConnectionType.WITHOUT_OUTPUT)
                    {
                        foundRedundant.AddRange(RemoveRedundantConnectionWithoutOutput(conns, conn));
                        continue;
                    }

                    if (redundantType == RedundantConnectionType.WITHOUT_INPUT)
                    {
                        foundRedundant.AddRange(RemoveRedundantConnectionWithoutInput(conns, conn));
                        continue;
                    }
                }
            }
        }
        return foundRedundant;
    }

    public enum RedundantConnectionType
    {
        WITHOUT_INPUT,
        WITHOUT_OUTPUT,
        ERROR
    }

    /// <summary>
    /// Looks at the wires into target's source element and the wires out of its consumer element.
    /// Zero inputs with some outputs gives WITHOUT_INPUT, some inputs with zero outputs gives
    /// WITHOUT_OUTPUT, and both zero or both non-zero gives ERROR.
    /// </summary>
    private static RedundantConnectionType CheckTypeRedundantConnection(List<Connection> conns, Connection target)
    {
        var inputConns = CircuitLIbrary.Utils.InputConnectionsForElement(conns, target.Source.Element);
        var outputConns = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, target.Consumer.Element);

        Debug.LogWarning("CheckTypeRedundantConnection " + target.Name + "\t" + CircuitLIbrary.Utils.ConnectionsToString(inputConns) + "\t" + CircuitLIbrary.Utils.ConnectionsToString(outputConns));

        if (inputConns.Count == 0 && outputConns.Count > 0)
        {
            return RedundantConnectionType.WITHOUT_INPUT;
        }

        if (inputConns.Count > 0 && outputConns.Count == 0)
        {
            return RedundantConnectionType.WITHOUT_OUTPUT;
        }

        return RedundantConnectionType.ERROR;
    }
    
    /// <summary>
    /// Removes target together with every connection downstream of its consumer element,
    /// depth-first, so the deepest wires appear first in the result.
    /// </summary>
    private static List<Connection> RemoveRedundantConnectionWithoutOutput(List<Connection> conns, Connection target)
    {
        var result = new List<Connection>();

        var outputTargetConns = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, target.Consumer.Element);

        if (outputTargetConns.Count > 0)
        {
            foreach (var outputTargetConnection in outputTargetConns)
            {
                result.AddRange(RemoveRedundantConnectionWithoutOutput(conns, outputTargetConnection));
            }
        }

        conns.Remove(target);
        result.Add(target);
        return result;
    }

    /// <summary>
    /// Removes target from conns and returns it, plus whatever the recursive step collects.
    /// </summary>
    private static List<Connection> RemoveRedundantConnectionWithoutInput(List<Connection> conns, Connection target)
    {
        var result = new List<Connection>();

        var outputTargetConns = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, target.Consumer.Element);

        if (outputTargetConns.Count == 1 && outputTargetConns[0] == target)
        {
            result.AddRange(RemoveRedundantConnectionWithoutInput(conns, outputTargetConns[0]));
        }

        conns.Remove(target);
        result.Add(target);
        return result;
    }

    /// <summary>
    /// Folds one wire into a SerialElement spanning its two elements. Wires entering target's
    /// source element are repointed to the serial element's negative cleat, and wires leaving
    /// target's consumer element are repointed to its positive cleat.
    /// </summary>
    public static void CombineConnectionInSerialElement(List<Connection> conns, Connection target)
    {
        Debug.LogWarning("\t\tCombine connection " + target.Name + " in serial");
        // The wire is removed first so that it does not appear among the input and output wires
        // collected next.
        conns.Remove(target);

        var serialElement = new SerialElement() { Start = target.Source.Element, End = target.Consumer.Element };

        var targetInputConns = CircuitLIbrary.Utils.InputConnectionsForElement(conns, target.Source.Element);
        var targetOutputConns = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, target.Consumer.Element);

        Debug.LogWarning("Conns after REMOVING: " + CircuitLIbrary.Utils.ConnectionsToString(conns) + " INPUTS:" + CircuitLIbrary.Utils.ConnectionsToString(targetInputConns) + " OUTPUTS:" + CircuitLIbrary.Utils.ConnectionsToString(targetOutputConns));

        foreach (var connection in targetInputConns)
        {
            // Whichever end of the wire is its consumer gets rewritten; the choice is made by
            // comparing the end objects.
            if (connection.Consumer == connection.B)
            {
                connection.B.Element = serialElement;
                connection.B.Cleat = serialElement.GetNegativeCleat();
            }
            else
            {
                connection.A.Element = serialElement;
                connection.A.Cleat = serialElement.GetNegativeCleat();
            }
        }

        foreach (var connection in targetOutputConns)
        {
            // On output wires, the source end is the one moved onto the serial element.
            if (connection.Source == connection.A)
            {
                connection.A.Element = serialElement;
                connection.A.Cleat = serialElement.GetPositiveCleat();
            }
            else
            {
                connection.B.Element = serialElement;
                connection.B.Cleat = serialElement.GetPositiveCleat();
            }
        }
    }

    /// <summary>
    /// A switcher whose IsSwitched is true keeps its wires. Any other switcher loses all its input
    /// and output wires, which splits the circuit at that point.
    /// </summary>
    public static void HandleConnectionsWithSwitcher(List<Connection> conns)
    {
        Debug.LogWarning("HandleConnectionsWithSwitcher");

        // The switcher set is gathered once, before any wires are removed.
        var switchers = CircuitLIbrary.Utils.Elements(conns).FindAll((x) => x is Switcher).Cast<Switcher>();

        foreach (var switcher in switchers)
        {
            var inputs = CircuitLIbrary.Utils.InputConnectionsForElement(conns, switcher);
            var outputs = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, switcher);

            if (switcher.IsSwitched)
            {

            }
            else
            {
                foreach (var input in inputs)
                {
                    conns.Remove(input);
                }

                foreach (var output in outputs)
                {
                    conns.Remove(output);
                }
            }
        }


    }

    /// <summary>
    /// Every voltmeter's input and output wires are removed regardless of its state, so voltmeters
    /// take no part in the reduction.
    /// </summary>
    public static void HandleConnectionsWithVoltMeter(List<Connection> conns)
    {
        var voltmeters = CircuitLIbrary.Utils.Elements(conns).FindAll((x) => x is Voltmeter).Cast<Voltmeter>();

        foreach (var voltmeter in voltmeters)
        {
            var inputs = CircuitLIbrary.Utils.InputConnectionsForElement(conns, voltmeter);
            var outputs = CircuitLIbrary.Utils.OutputConnectionsForElement(conns, voltmeter);


            foreach (var input in inputs)
            {
                conns.Remove(input);
            }

            foreach (var output in outputs)
            {
                conns.Remove(output);
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
