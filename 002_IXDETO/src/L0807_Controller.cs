/*
 * Checks the L0807 build and supplies measurements taken from the live circuit. CustomStart hooks
 * the success, failure and recalculation callbacks, and each one updates the voltmeter and ammeter
 * displays. A successful build is checked against the scheme only while currentLabState is
 * WaitMakeBuild; a passing build fires OnMakeBuild and moves to WaitFirstMeasure. The measurements
 * list holds every accepted reading, so the actions class can reject repeats through CheckMeasure
 * before calling SaveMeasure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using DG.Tweening;
using UnityEngine;

using Random = UnityEngine.Random;

using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

using UnityEngine.UI;

public class L0807_Controller : PlaygroundCircuitLabController
{
    /// <summary>
    /// L0807_Actions subscribes to these fields and passes them by ref to CheckAndRemoveDelegate.
    /// That requires plain fields, because an event cannot be passed by ref from outside its class.
    /// </summary>
    public Action OnMakeBuild;
    public Action OnFirstMeasure;
    public Action OnSecondMeasure;
    public Action OnThirdMeasure;

    private List<Measure> measurements = new List<Measure>();

    public void SaveMeasure(Measure measure)
    {
        measurements.Add(measure);
    }

    /// <summary>
    /// Returns true when Contains finds no equal stored measurement. It stores nothing itself.
    /// </summary>
    public bool CheckMeasure(Measure measure)
    {
        var equalMeasure = measurements.Contains(measure);
        return !equalMeasure;
    }

    /// <summary>
    /// Reads the voltage from the scene's voltmeter and the current from AmValue, then derives
    /// resistance as voltage over current, e.g. 3 V over 0.5 A gives 6. A zero current gives
    /// Infinity, or NaN when the voltage is also zero, rather than an exception.
    /// </summary>
    public Measure CurrentMeasure()
    {
        var voltmeter = FindObjectOfType<VoltmeterBehaviour>();
        float voltage = voltmeter.CustomVoltage();
        float amp = AmValue();
        float resistance = voltage / amp;
        return new Measure()
        {
            Amperage = amp,
            Resistance = resistance,
            Voltage = voltage
        };
    }

    protected override void CustomStart()
    {
        Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild += OnSuccessBuild;
        Playground.Instance.PlaygroundConnectionManager.OnFailureBuild += OnFailureBuild;
        Playground.Instance.PlaygroundConnectionManager.OnRecalculateParams += OnRecalculateParams;
    }

    /// <summary>
    /// Each recalculation re-reads the first resistor's voltage and refreshes the amperage text.
    /// </summary>
    private void OnRecalculateParams(List<Connection> all)
    {
        var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is CircuitLib.Resistor).Cast<CircuitLib.Resistor>().ToList();
        SetCurrentVoltMeterValue(resistors[0].Voltage);
        UpdateAmperageTextInfo();
    }

    private void OnFailureBuild()
    {
        SetCurrentVoltMeterToZero();
        UpdateAmperageTextInfo();
    }

    private void OnSuccessBuild(List<Connection> connections, List<Connection> all)
    {
        var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is CircuitLib.Resistor).Cast<CircuitLib.Resistor>().ToList();
        SetCurrentVoltMeterValue(resistors[0].Voltage);
        UpdateAmperageTextInfo();
        // The displays are refreshed on every successful build; the scheme check below runs only
        // while waiting for the build.
        if (currentLabState == LabState.WaitMakeBuild)
        {
            var recievedBuildString = CircuitLIbrary.Utils.ConnectionsToString(connections);
            var allBulidString = CircuitLIbrary.Utils.ConnectionsToString(all);
            var segments = PlaygroundCircuitParserByReplacement.Parse(recievedBuildString);

            var allSegments = PlaygroundCircuitParserByReplacement.ParseSequence(allBulidString);
            var voltmeterSegments = allSegments.FindAll(x => x.Start.StartsWith(VOLTMETER) || x.End.StartsWith(VOLTMETER));
            if (voltmeterSegments.Count != 2)
            {
                SetCurrentVoltMeterToZero();
                ShowBuildDoesNotMatchToScheme();
                return;
            }
            // The loop is checked before the voltmeter placement, so a wrong ring is rejected even
            // when the voltmeter sits correctly.
            bool success = CheckBuildSegments(segments);
            if (!success)
            {
                ShowBuildDoesNotMatchToScheme();
                return;
            }
            bool voltmeterState = CheckVoltmeter(voltmeterSegments);
            if (voltmeterState)
            {
                // The state advances only after the callback runs, and only if something is
                // subscribed. With no listener, the controller stays in WaitMakeBuild.
                if (OnMakeBuild != null)
                {
                    OnMakeBuild();
                    currentLabState = LabState.WaitFirstMeasure;
                }
            }
            else
            {
                ShowBuildDoesNotMatchToScheme();
            }
        }
    }

    private bool CheckVoltmeter(List<CircuitLib.Segment> voltmeterSegments)
    {
        var x = voltmeterSegments[0];
        var y = voltmeterSegments[1];
        var buildFirst = CheckSegmentPairWithConditions(x, y, VOLTMETER, RESISTOR, RESISTOR, VOLTMETER);
        return buildFirst;
    }

    /// <summary>
    /// Requires exactly five segments in the ring battery, ammeter, resistor, switcher, rheostat
    /// and back to battery.
    /// </summary>
    private bool CheckBuildSegments(List<Segment> segments)
    {
        if (segments.Count != 5)
        {
            return false;
        }
        if (!ExistSegmentsWithConditions(segments, BATTERY, AMPERMETER) ||
            !ExistSegmentsWithConditions(segments, AMPERMETER, RESISTOR) ||
            !ExistSegmentsWithConditions(segments, RESISTOR, SWITCHER) ||
            !ExistSegmentsWithConditions(segments, SWITCHER, REOSTAT) ||
            !ExistSegmentsWithConditions(segments, REOSTAT, BATTERY))
        {
            return false;
        }
        return true;
    }
}
