/*
 * Checks a student's circuit against a loop of battery, ammeter, lamp and switch with a voltmeter
 * on the lamp, and drives a lab state machine from the result. Build and recalculation events from
 * the connection manager are hooked in CustomOnEnable and unhooked in CustomOnDisable. Each time
 * the circuit changes, they push the lamp voltage to the voltmeter display. A successful build is
 * validated only while currentLabState is WaitMakeBuild. A match raises OnMakeBuild for listening
 * actions and moves the state to WaitFirstMeasure.
 */
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using CircuitLIbrary;
using UnityEngine;

public class L0809_Controller : PlaygroundCircuitLabController {
    public System.Action OnMakeBuild;
    public System.Action OnFirstMeasure;
    public System.Action OnSecondMeasure;
    public System.Action OnThirdMeasure;
    public ModernTimer ModernTimer;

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
    /// Takes the first Lamp found among all elements, so the circuit is expected to hold at least
    /// one. Only the displays are refreshed here and the lab state is left alone.
    /// </summary>
    void OnRecalculateParams(List<Connection> all) {
        var lamps = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Lamp).Cast<Lamp>().ToList();
        SetCurrentVoltMeterValue(lamps[0].Voltage);
        UpdateAmperageTextInfo();
    }

    /// <summary>
    /// A failed build zeroes the voltmeter instead of keeping the last reading.
    /// </summary>
    void OnFailureBuild() {
        SetCurrentVoltMeterToZero();
        UpdateAmperageTextInfo();
    }

    void OnSuccessBuild(List<Connection> connections, List<Connection> all) {
        var lamps = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Lamp).Cast<Lamp>().ToList();

        SetCurrentVoltMeterValue(lamps[0].Voltage);
        UpdateAmperageTextInfo();

        // Validation happens once. After OnMakeBuild fires, the state moves on and later
        // successful builds only refresh the readings.
        if (currentLabState == LabState.WaitMakeBuild) {
            string connectionsInputScheme = CircuitLIbrary.Utils.ConnectionsToString(connections);
            string currentInputScheme = CircuitLIbrary.Utils.ConnectionsToString(all);
            List<Segment> correctScheme = PlaygroundCircuitParserByReplacement.Parse(connectionsInputScheme);
            List<Segment> inputScheme = PlaygroundCircuitParserByReplacement.ParseSequence(currentInputScheme);
            // Segments touching the voltmeter come from the full connection list. Any count other
            // than two rejects the build and zeroes the displayed reading.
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
                // The state advances only when a listener is subscribed. With no subscriber, a
                // correct build leaves the lab waiting in WaitMakeBuild.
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
    /// Accepts exactly four segments, with one link each for battery–ammeter, ammeter–lamp,
    /// lamp–switch and switch–battery. A fifth segment or any missing link fails the check.
    /// </summary>
    bool CheckBuildSegments(List<Segment> segments) {
        if (segments.Count != 4) {
            return false;
        }
        if (!ExistSegmentsWithConditions(segments, BATTERY, AMPERMETER) ||
            !ExistSegmentsWithConditions(segments, AMPERMETER, LAMP) ||
            !ExistSegmentsWithConditions(segments, LAMP, SWITCHER) ||
            !ExistSegmentsWithConditions(segments, SWITCHER, BATTERY)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Expects the two voltmeter segments found in OnSuccessBuild and checks them against a
    /// voltmeter–lamp and a lamp–voltmeter endpoint condition, so both leads must meet the lamp.
    /// </summary>
    bool CheckVoltmeter(List<Segment> voltmeterSegments) {
        Segment firstSegment = voltmeterSegments[0];
        Segment secondSegment = voltmeterSegments[1];

        bool checkResult = CheckSegmentPairWithConditions(firstSegment, secondSegment,
            VOLTMETER, LAMP,
            LAMP, VOLTMETER);

        return checkResult;
    }
}
