/*
 * Checks a circuit of seven element-to-element segments plus a voltmeter across three build
 * stages. Every recalculation or failed build refreshes the ammeter text and sets the voltmeter
 * reading to zero. On a successful build, the sequence parsed from `all` is split: the two
 * segments touching the voltmeter are taken out and checked against the stage's voltmeter
 * placement. The reading is then set from the first lamp's voltage, and the remaining segments are
 * compared with the stage's scheme. A match raises OnFirstMake, OnSecondMake or OnThirdMake, and
 * the first two also advance currentBuildState.
 */
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using CircuitLIbrary;
using DG.Tweening;
using UnityEngine;

public class L0823_Controller : PlaygroundCircuitLabController
{
    public System.Action OnFirstMake;
    public System.Action OnSecondMake;
    public System.Action OnThirdMake;

    protected override void CustomOnDisable()
    {
        Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild -= OnSuccessBuild;
        Playground.Instance.PlaygroundConnectionManager.OnFailureBuild -= OnFailureBuild;
        Playground.Instance.PlaygroundConnectionManager.OnRecalculateParams -= OnRecalculateParams;
    }

    protected override void CustomOnEnable()
    {
        Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild += OnSuccessBuild;
        Playground.Instance.PlaygroundConnectionManager.OnFailureBuild += OnFailureBuild;
        Playground.Instance.PlaygroundConnectionManager.OnRecalculateParams += OnRecalculateParams;
    }

    private void OnRecalculateParams(List<Connection> all)
    {
        UpdateAmperageTextInfo();

        CheckVoltmeterValue(true, null);
    }

    private void OnFailureBuild()
    {
        UpdateAmperageTextInfo();

        CheckVoltmeterValue(true, null);
    }

    private void OnSuccessBuild(List<Connection> connections, List<Connection> all)
    {
        UpdateAmperageTextInfo();

        var allConnectionsNoContain = CircuitLIbrary.Utils.ConnectionsToString(connections);
        var allConnectionsContain = CircuitLIbrary.Utils.ConnectionsToString(all);

        var segments = PlaygroundCircuitParserByReplacement.Parse(allConnectionsNoContain);

        var sequenceSegments = PlaygroundCircuitParserByReplacement.ParseSequence(allConnectionsContain);

        // Any segment whose start or end name begins with VOLTMETER is treated as part of the
        // meter wiring.
        var voltmeterSegments = sequenceSegments.FindAll(x => x.Start.StartsWith(VOLTMETER) || x.End.StartsWith(VOLTMETER));

        // Removing the meter segments leaves only the main circuit for CheckBuildSegments. For
        // example, nine parsed segments with two on the voltmeter leave the seven that the count
        // check expects.
        foreach (var segment in voltmeterSegments)
        {
            sequenceSegments.Remove(segment);
        }

        // Exactly two meter segments are required; any other count zeroes the reading and rejects
        // the build.
        if (voltmeterSegments.Count != 2)
        {
            SetCurrentVoltMeterToZero();

            ShowBuildDoesNotMatchToScheme();
            return;
        }

        var resultCheckVoltmeter = CheckVoltmeter(voltmeterSegments);

        if (!resultCheckVoltmeter)
        {
            // A misplaced meter also shows zero.
            CheckVoltmeterValue(true, null);
            ShowBuildDoesNotMatchToScheme();
            return;
        }

        // The reading is set before the scheme check, so a correctly placed meter shows the lamp
        // voltage even when the rest of the wiring then fails.
        CheckVoltmeterValue(false, all);

        // Each stage advances only if its event has a subscriber, for example an L0823_Actions
        // state.
        if (currentBuildState == BuildState.BuildFirst && CheckBuildSegments(sequenceSegments))
        {
            if (OnFirstMake != null)
            {
                OnFirstMake.Invoke();
                currentBuildState = BuildState.BuildSecond;
            }
            return;
        }

        if (currentBuildState == BuildState.BuildSecond && CheckBuildSegments(sequenceSegments))
        {
            if (OnSecondMake != null)
            {
                OnSecondMake.Invoke();
                currentBuildState = BuildState.BuildThird;
            }
            return;
        }

        if (currentBuildState == BuildState.BuildThird && CheckBuildSegments(sequenceSegments))
        {
            OnThirdMake?.Invoke();
            return;
        }

        ShowBuildDoesNotMatchToScheme();
    }

    private bool CheckBuildSegments(List<Segment> segments)
    {
        // Logs the segment count and each segment's start and end on every check, before any test.
        Debug.LogWarning("HERE 1 " + segments.Count);

        foreach (var segment in segments)
        {
            Debug.LogWarning(segment.Start + " " + segment.End);
        }

        // Only the main circuit is counted here, since the caller has already removed the meter
        // segments.
        if (segments.Count != 7) return false;

        // First stage: seven pairs must all be present. The return on the first missing one makes
        // the order of the checks irrelevant to the result.
        if (currentBuildState == BuildState.BuildFirst)
        {
            if (!ExistSegmentsWithConditions(segments, BATTERY, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, AMPERMETER)) return false;
            if (!ExistSegmentsWithConditions(segments, AMPERMETER, LAMP)) return false;

            if (!ExistSegmentsWithConditions(segments, AMPERMETER, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, LAMP, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, SWITCHER, BATTERY)) return false;
            return true;
        }

        if (currentBuildState == BuildState.BuildSecond)
        {
            // Second stage: the same as the first, except that a RESISTOR–RESISTOR pair replaces
            // AMPERMETER–RESISTOR.
            if (!ExistSegmentsWithConditions(segments, BATTERY, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, AMPERMETER)) return false;
            if (!ExistSegmentsWithConditions(segments, AMPERMETER, LAMP)) return false;

            if (!ExistSegmentsWithConditions(segments, RESISTOR, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, LAMP, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, SWITCHER, BATTERY)) return false;
            return true;
        }

        if (currentBuildState == BuildState.BuildThird)
        {
            // Third stage: AMPERMETER sits between two RESISTOR pairs, and LAMP joins RESISTOR to
            // SWITCHER.
            if (!ExistSegmentsWithConditions(segments, BATTERY, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, AMPERMETER)) return false;
            if (!ExistSegmentsWithConditions(segments, AMPERMETER, RESISTOR)) return false;

            if (!ExistSegmentsWithConditions(segments, RESISTOR, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, LAMP)) return false;
            if (!ExistSegmentsWithConditions(segments, LAMP, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, SWITCHER, BATTERY)) return false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The caller guarantees exactly two items. In the first stage the meter must bridge AMPERMETER
    /// and SWITCHER; in the second and third it must bridge RESISTOR and SWITCHER.
    /// </summary>
    private bool CheckVoltmeter(List<Segment> voltmeterSegments)
    {
        var segmentOne = voltmeterSegments[0];
        var segmentTwo = voltmeterSegments[1];

        if (currentBuildState == BuildState.BuildFirst)
        {
            return CheckSegmentPairWithConditions(segmentOne, segmentTwo, AMPERMETER, VOLTMETER, VOLTMETER, SWITCHER);
        }

        if (currentBuildState == BuildState.BuildSecond)
        {
            return CheckSegmentPairWithConditions(segmentOne, segmentTwo, RESISTOR, VOLTMETER, VOLTMETER, SWITCHER);
        }

        if (currentBuildState == BuildState.BuildThird)
        {
            return CheckSegmentPairWithConditions(segmentOne, segmentTwo, RESISTOR, VOLTMETER, VOLTMETER, SWITCHER);
        }

        return false;
    }

    /// <summary>
    /// When zero is true, `all` is not read and may be null. Otherwise the reading is the voltage
    /// of the first Lamp found, so `all` must contain at least one lamp.
    /// </summary>
    private void CheckVoltmeterValue(bool zero, List<Connection> all)
    {
        if (zero)
        {
            SetCurrentVoltMeterToZero();
        }
        else
        {
            var parametersLamp = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Lamp).Cast<Lamp>().ToList();
            SetCurrentVoltMeterValue((parametersLamp[0].Voltage));
        }
    }
}
