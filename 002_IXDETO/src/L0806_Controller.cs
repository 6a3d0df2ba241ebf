/*
 * Validates a three-step lab circuit each time the playground reports a successful build, and
 * drives the voltmeter reading. CustomStart hooks the connection manager's success and failure
 * callbacks. On success, the main connections are parsed into segments and the full connection
 * list into a sequence. The two voltmeter segments decide which element is measured and set the
 * displayed value, and that verdict must equal currentBuildState. The main loop must then match a
 * fixed five-segment ring before the step's callback fires. Each accepted step advances
 * currentBuildState, so the builds must arrive in order.
 */
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using DG.Tweening;

using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

using UnityEngine;

public class L0806_Controller : PlaygroundCircuitLabController
{
    protected override void CustomStart()
    {
        Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild += OnSuccessBuild;
        Playground.Instance.PlaygroundConnectionManager.OnFailureBuild += OnFailureBuild;
    }

    /// <summary>
    /// A failed build only drops the voltmeter display to zero; currentBuildState is left as it
    /// was.
    /// </summary>
    private void OnFailureBuild()
    {
        SetCurrentVoltMeterToZero();
    }

    private void OnSuccessBuild(List<Connection> connections, List<Connection> all)
    {
        var recievedBuildString = CircuitLIbrary.Utils.ConnectionsToString(connections);
        var allBulidString = CircuitLIbrary.Utils.ConnectionsToString(all);
        var segments = PlaygroundCircuitParserByReplacement.Parse(recievedBuildString);

        var allSegments = PlaygroundCircuitParserByReplacement.ParseSequence(allBulidString);
        // Exactly two segments touching the voltmeter are required. Any other count zeroes the
        // display and rejects the build before CheckVoltmeter indexes elements 0 and 1.
        var voltmeterSegments = allSegments.FindAll(x => x.Start.StartsWith(VOLTMETER) || x.End.StartsWith(VOLTMETER));
        if (voltmeterSegments.Count != 2)
        {
            SetCurrentVoltMeterToZero();
            ShowBuildDoesNotMatchToScheme();
            return;
        }
        var voltmeterState = CheckVoltmeter(voltmeterSegments, all);
        // CheckVoltmeter has already set the display by this point, so a voltmeter placed for a
        // different step still shows its reading while the build is rejected.
        if (voltmeterState != currentBuildState)
        {
            ShowBuildDoesNotMatchToScheme();
            return;
        }
        bool success = CheckBuildSegments(segments);
        if (!success)
        {
            ShowBuildDoesNotMatchToScheme();
            return;
        }
        if (currentBuildState == BuildState.BuildFirst)
        {
            CheckForFirstBuild();
        }
        else if (currentBuildState == BuildState.BuildSecond)
        {
            CheckForSecondBuild();
        }
        else if (currentBuildState == BuildState.BuildThird)
        {
            CheckForThirdBuild();
        }
    }

    /// <summary>
    /// Tests the two segments against three groups of four endpoint patterns, in order, and returns
    /// the first matching step, or None. A match also sets the display. The first step shows the
    /// first resistor's voltage, the second shows the first lamp's, and the third shows their sum,
    /// e.g. 2.0 + 1.5 gives 3.5.
    /// </summary>
    private BuildState CheckVoltmeter(List<CircuitLib.Segment> voltmeterSegments, List<Connection> all)
    {
        var x = voltmeterSegments[0];
        var y = voltmeterSegments[1];
        var buildFirst = CheckSegmentPairWithConditions(x, y, VOLTMETER, RESISTOR, RESISTOR, VOLTMETER) ||
                         CheckSegmentPairWithConditions(x, y, AMPERMETER, VOLTMETER, RESISTOR, VOLTMETER) ||
                         CheckSegmentPairWithConditions(x, y, VOLTMETER, RESISTOR, VOLTMETER, LAMP) ||
                         CheckSegmentPairWithConditions(x, y, AMPERMETER, VOLTMETER, VOLTMETER, LAMP);
        if (buildFirst)
        {
            var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(element => element is CircuitLib.Resistor).Cast<CircuitLib.Resistor>().ToList();
            SetCurrentVoltMeterValue(resistors[0].Voltage);
            return BuildState.BuildFirst;
        }
        bool buildSecond = CheckSegmentPairWithConditions(x, y, VOLTMETER, LAMP, LAMP, VOLTMETER) ||
                           CheckSegmentPairWithConditions(x, y, RESISTOR, VOLTMETER, LAMP, VOLTMETER) ||
                           CheckSegmentPairWithConditions(x, y, VOLTMETER, LAMP, VOLTMETER, BATTERY) ||
                           CheckSegmentPairWithConditions(x, y, RESISTOR, VOLTMETER, VOLTMETER, BATTERY);
        if (buildSecond)
        {
            var lamps = CircuitLIbrary.Utils.Elements(all).FindAll(element => element is CircuitLib.Lamp).Cast<CircuitLib.Lamp>().ToList();
            SetCurrentVoltMeterValue(lamps[0].Voltage);
            return BuildState.BuildSecond;
        }
        bool buildThird = CheckSegmentPairWithConditions(x, y, VOLTMETER, RESISTOR, LAMP, VOLTMETER) ||
                          CheckSegmentPairWithConditions(x, y, AMPERMETER, VOLTMETER, LAMP, VOLTMETER) ||
                          CheckSegmentPairWithConditions(x, y, VOLTMETER, RESISTOR, VOLTMETER, BATTERY) ||
                          CheckSegmentPairWithConditions(x, y, AMPERMETER, VOLTMETER, VOLTMETER, BATTERY);
        if (buildThird)
        {
            var lamps = CircuitLIbrary.Utils.Elements(all).FindAll(element => element is CircuitLib.Lamp).Cast<CircuitLib.Lamp>().ToList();
            var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(element => element is CircuitLib.Resistor).Cast<CircuitLib.Resistor>().ToList();
            SetCurrentVoltMeterValue(resistors[0].Voltage + lamps[0].Voltage);
            return BuildState.BuildThird;
        }
        return BuildState.None;
    }

    /// <summary>
    /// The state moves on before the callback runs, so listeners already see the next step as
    /// current.
    /// </summary>
    private void CheckForFirstBuild()
    {
        currentBuildState = BuildState.BuildSecond;
        OnFirstBuild();
    }

    private void CheckForSecondBuild()
    {
        currentBuildState = BuildState.BuildThird;
        OnSecondBuild();
    }

    /// <summary>
    /// currentBuildState stays at BuildThird, so another matching build calls OnThirdBuild again.
    /// </summary>
    private void CheckForThirdBuild()
    {
        OnThirdBuild();
    }


    /// <summary>
    /// Accepts exactly five segments forming the ring battery, switcher, ammeter, resistor, lamp
    /// and back to battery. The count check rejects extra segments that the five pair checks alone
    /// would let through.
    /// </summary>
    private bool CheckBuildSegments(List<Segment> segments)
    {
        if (segments.Count != 5)
        {
            return false;
        }
        if (!ExistSegmentsWithConditions(segments, BATTERY, SWITCHER) ||
            !ExistSegmentsWithConditions(segments, SWITCHER, AMPERMETER) ||
            !ExistSegmentsWithConditions(segments, AMPERMETER, RESISTOR) ||
            !ExistSegmentsWithConditions(segments, RESISTOR, LAMP) ||
            !ExistSegmentsWithConditions(segments, LAMP, BATTERY))
        {
            return false;
        }
        return true;
    }
}
