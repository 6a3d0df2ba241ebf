/*
 * Validates the same loop and voltmeter placement as L0821_Controller on a successful build, then
 * drives three measurement steps. After the build is accepted, each recalculation first requires
 * the resistor voltage to round to 5.00. It then compares the first resistor's Resistance with 1,
 * 2 and 4 in turn. Each match raises OnFirstMeasure, OnSecondMeasure or OnThirdMeasure for the
 * listening actions, and the first two also step currentLabState forward.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using CircuitLib;
using CircuitLIbrary;
using UnityEngine;

public class L0821_SecondStageController : PlaygroundCircuitLabController {

    public System.Action OnMakeBuild;
    public System.Action OnFirstMeasure;
    public System.Action OnSecondMeasure;
    public System.Action OnThirdMeasure;

    List<Measure> measurements = new List<Measure>();

    protected override void CustomOnDisable() {
        Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild -= OnSuccessBuild;
        Playground.Instance.PlaygroundConnectionManager.OnFailureBuild -= OnFailureBuild;
        Playground.Instance.PlaygroundConnectionManager.OnRecalculateParams -= OnRecalculateParams;
    }

    protected override void CustomOnEnable() {
        Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild += OnSuccessBuild;
        Playground.Instance.PlaygroundConnectionManager.OnFailureBuild += OnFailureBuild;
        Playground.Instance.PlaygroundConnectionManager.OnRecalculateParams += OnRecalculateParams;
    }

    /// <summary>
    /// Precondition: at least one Resistor among the elements. The first one is used for the
    /// display, the voltage gate and the resistance checks.
    /// </summary>
    void OnRecalculateParams(List<Connection> all) {
        var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Resistor).Cast<Resistor>().ToList();
        SetCurrentVoltMeterValue(resistors[0].Voltage);
        UpdateAmperageTextInfo();

        // Rounded to two decimals, so 4.996 becomes 5.00 and passes the .005 gate. By contrast,
        // 5.006 becomes 5.01 and blocks every stage.
        var roundedVoltage = Math.Round(resistors[0].Voltage, 2);
        float voltDifference = (float)Math.Abs(roundedVoltage - 5);
        // Logs the resistance on every recalculation, whatever the lab state.
        Debug.LogWarning(resistors[0].Resistance);
        if (voltDifference < .005f) {
            if (currentLabState == LabState.WaitFirstMeasure) {
                if (OnFirstMeasure != null) {
                    // The resistance tolerance is .01 with no rounding, so 1.005 passes and 1.02
                    // does not.
                    if (Math.Abs(resistors[0].Resistance - 1) < .01f) {
                        OnFirstMeasure();
                        currentLabState = LabState.WaitSecondMeasure;
                    }
                }
            } else if (currentLabState == LabState.WaitSecondMeasure) {
                if (OnSecondMeasure != null) {

                    // Only reachable after the first step succeeded, because that step is what
                    // sets WaitSecondMeasure.
                    if (Math.Abs(resistors[0].Resistance - 2) < .01f) {
                        OnSecondMeasure();
                        currentLabState = LabState.WaitThirdMeasure;
                    }
                }
            } else if (currentLabState == LabState.WaitThirdMeasure) {
                if (OnThirdMeasure != null) {
                    // The third step leaves the state unchanged, so OnThirdMeasure repeats on each
                    // recalculation while about 4 and 5 V hold.
                    if (Math.Abs(resistors[0].Resistance - 4) < .01f) {
                        OnThirdMeasure();
                    }
                }
            }
        }
    }

    void OnFailureBuild() {
        SetCurrentVoltMeterToZero();
        UpdateAmperageTextInfo();
    }

    void OnSuccessBuild(List<Connection> connections, List<Connection> all) {
        var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Resistor).Cast<Resistor>().ToList();
        SetCurrentVoltMeterValue(resistors[0].Voltage);
        UpdateAmperageTextInfo();

        if (currentLabState == LabState.WaitMakeBuild) {
            string correctConnections = CircuitLIbrary.Utils.ConnectionsToString(connections);
            string currentInputScheme = CircuitLIbrary.Utils.ConnectionsToString(all);
            List<Segment> correctScheme = PlaygroundCircuitParserByReplacement.Parse(correctConnections);
            List<Segment> inputScheme = PlaygroundCircuitParserByReplacement.ParseSequence(currentInputScheme);
            // Exactly two voltmeter segments from the full connection list are required before the
            // loop itself is checked.
            List<Segment> voltmeter = inputScheme.FindAll(x => x.Start.StartsWith(VOLTMETER) || x.End.StartsWith(VOLTMETER));
            if (voltmeter.Count != 2) {
                SetCurrentVoltMeterToZero();
                ShowBuildDoesNotMatchToScheme();
                return;
            }

            if (!CheckBuildSegments(correctScheme)) {
                ShowBuildDoesNotMatchToScheme();
                return;
            }

            var isVoltmeterCorrectPosition = CheckVoltmeter(voltmeter);
            if (isVoltmeterCorrectPosition) {
                // Moves to WaitFirstMeasure only if something listens to OnMakeBuild.
                if (OnMakeBuild != null) {
                    OnMakeBuild();
                    currentLabState = LabState.WaitFirstMeasure;
                }
            } else {
                ShowBuildDoesNotMatchToScheme();
            }
        }
    }

    /// <summary>
    /// Requires five segments, one for each link battery–ammeter, ammeter–resistor,
    /// resistor–switch, switch–rheostat and rheostat–battery.
    /// </summary>
    bool CheckBuildSegments(List<Segment> segments) {
        if (segments.Count != 5) {
            return false;
        }
        if (!ExistSegmentsWithConditions(segments, BATTERY, AMPERMETER) ||
            !ExistSegmentsWithConditions(segments, AMPERMETER, RESISTOR) ||
            !ExistSegmentsWithConditions(segments, RESISTOR, SWITCHER) ||
            !ExistSegmentsWithConditions(segments, SWITCHER, REOSTAT) ||
            !ExistSegmentsWithConditions(segments, REOSTAT, BATTERY)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks both voltmeter leads against the voltmeter–resistor and resistor–voltmeter endpoint
    /// conditions.
    /// </summary>
    bool CheckVoltmeter(List<Segment> voltmeterSegments) {
        Segment firstSegment = voltmeterSegments[0];
        Segment secondSegment = voltmeterSegments[1];

        bool checkResult = CheckSegmentPairWithConditions(firstSegment, secondSegment,
            VOLTMETER, RESISTOR,
            RESISTOR, VOLTMETER);

        return checkResult;
    }
}
