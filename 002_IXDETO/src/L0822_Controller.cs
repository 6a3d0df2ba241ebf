/*
 * Checks a series circuit against a different element order in each of three build stages.
 * CustomOnEnable subscribes to the connection manager's success, failure and recalculate events,
 * and CustomOnDisable removes those subscriptions. All three events refresh the ammeter text. A
 * successful build is also parsed into segments, and CheckBuildSegments compares them with the
 * scheme for currentBuildState. A match raises OnFirstMake, OnSecondMake or OnThirdMake, and the
 * first two matches also move currentBuildState on. The student must therefore rebuild the loop in
 * a new order before the next event can fire.
 */
using System.Collections.Generic;
using CircuitLib;
using CircuitLIbrary;
using DG.Tweening;

public class L0822_Controller : PlaygroundCircuitLabController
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
    }

    private void OnFailureBuild()
    {
        UpdateAmperageTextInfo();
    }

    private void OnSuccessBuild(List<Connection> connections, List<Connection> all)
    {
        UpdateAmperageTextInfo();

        var allConnectionsNoContain = CircuitLIbrary.Utils.ConnectionsToString(connections);
        var allConnectionsContain = CircuitLIbrary.Utils.ConnectionsToString(all);

        // The stage checks below use the segments parsed from the string of `connections`.
        var segments = PlaygroundCircuitParserByReplacement.Parse(allConnectionsNoContain);

        // The stage advances only when the event has a handler. With no subscriber the build is
        // accepted silently and the same stage is checked again on the next build.
        if (currentBuildState == BuildState.BuildFirst && CheckBuildSegments(segments))
        {
            if (OnFirstMake != null)
            {
                OnFirstMake.Invoke();
                currentBuildState = BuildState.BuildSecond;
            }
            return;
        }

        if (currentBuildState == BuildState.BuildSecond && CheckBuildSegments(segments))
        {
            if (OnSecondMake != null)
            {
                OnSecondMake.Invoke();
                currentBuildState = BuildState.BuildThird;
            }
            return;
        }

        if (currentBuildState == BuildState.BuildThird && CheckBuildSegments(segments))
        {
            // Third is the last stage: currentBuildState stays BuildThird, so every later matching
            // build raises OnThirdMake again.
            OnThirdMake?.Invoke();
            return;
        }

        // Reached when no check passed, including a circuit that is correct for a stage other than
        // the current one.
        ShowBuildDoesNotMatchToScheme();
    }

    private bool CheckBuildSegments(List<Segment> segments)
    {
        // Each scheme is a single loop of five segments, so any other count fails before the pair
        // checks run.
        if (segments.Count != 5) return false;

        // First stage loop: BATTERY, SWITCHER, LAMP, RESISTOR, AMPERMETER and back to BATTERY.
        // Every pair must be present.
        if (currentBuildState == BuildState.BuildFirst)
        {
            if (!ExistSegmentsWithConditions(segments, BATTERY, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, SWITCHER, LAMP)) return false;
            if (!ExistSegmentsWithConditions(segments, LAMP, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, AMPERMETER)) return false;
            if (!ExistSegmentsWithConditions(segments, AMPERMETER, BATTERY)) return false;
            return true;
        }

        // Second stage: AMPERMETER and RESISTOR swap places, so the loop runs LAMP, AMPERMETER,
        // RESISTOR, BATTERY.
        if (currentBuildState == BuildState.BuildSecond)
        {
            if (!ExistSegmentsWithConditions(segments, BATTERY, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, SWITCHER, LAMP)) return false;
            if (!ExistSegmentsWithConditions(segments, LAMP, AMPERMETER)) return false;
            if (!ExistSegmentsWithConditions(segments, AMPERMETER, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, BATTERY)) return false;
            return true;
        }

        // Third stage: AMPERMETER moves between SWITCHER and LAMP, and RESISTOR closes the loop to
        // BATTERY.
        if (currentBuildState == BuildState.BuildThird)
        {
            if (!ExistSegmentsWithConditions(segments, BATTERY, SWITCHER)) return false;
            if (!ExistSegmentsWithConditions(segments, SWITCHER, AMPERMETER)) return false;
            if (!ExistSegmentsWithConditions(segments, AMPERMETER, LAMP)) return false;
            if (!ExistSegmentsWithConditions(segments, LAMP, RESISTOR)) return false;
            if (!ExistSegmentsWithConditions(segments, RESISTOR, BATTERY)) return false;
            return true;
        }

        // Reached only when currentBuildState holds none of the three stage values.
        return false;
    }

    /// <summary>
    /// Reads the first two items, so the list must hold at least two. Both segments must satisfy
    /// the VOLTMETER/RESISTOR pair conditions passed to the base check.
    /// </summary>
    private bool CheckVoltmeter(List<Segment> voltmeterSegments)
    {
        var segmentOne = voltmeterSegments[0];
        var segmentTwo = voltmeterSegments[1];

        return CheckSegmentPairWithConditions(segmentOne, segmentTwo, VOLTMETER, RESISTOR, RESISTOR, VOLTMETER);
    }
}
