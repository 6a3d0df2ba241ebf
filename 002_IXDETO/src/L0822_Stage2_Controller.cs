/*
 * Checks the four-element loop BATTERY, SWITCHER, LAMP, RESISTOR in three stages that differ only
 * in where a voltmeter is attached and what it reads. On a successful build, the sequence parsed
 * from `all` is searched for segments touching the voltmeter. Exactly two must exist and match the
 * stage's placement. Only after that is the loop, parsed from `connections`, checked. The reading
 * comes from the lamp, the resistor or their sum, depending on the stage. Matches raise
 * OnFirstMake, OnSecondMake or OnThirdMake, and the first two also advance currentBuildState.
 */
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using CircuitLIbrary;
using DG.Tweening;

public class L0822_Stage2_Controller : PlaygroundCircuitLabController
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

    /// <summary>
    /// Empty: recalculations do not change the reading here; only build results do.
    /// </summary>
    private void OnRecalculateParams(List<Connection> all)
    {
    }

    /// <summary>
    /// A failed build resets the voltmeter display to zero.
    /// </summary>
    private void OnFailureBuild()
    {
        SetCurrentVoltMeterToZero();
    }

    private void OnSuccessBuild(List<Connection> connections, List<Connection> all)
    {
        var allConnectionsNoContain = CircuitLIbrary.Utils.ConnectionsToString(connections);
        var allConnectionsContain = CircuitLIbrary.Utils.ConnectionsToString(all);

        var segments = PlaygroundCircuitParserByReplacement.Parse(allConnectionsNoContain);

        var sequenceSegments = PlaygroundCircuitParserByReplacement.ParseSequence(allConnectionsContain);

        // A segment counts if its start or its end name begins with VOLTMETER, whichever side the
        // meter is on.
        var voltmeterSegments = sequenceSegments.FindAll(x => x.Start.StartsWith(VOLTMETER) || x.End.StartsWith(VOLTMETER));

        // Two is the only accepted count. Zero, one or three such segments zero the reading and
        // reject the build.
        if (voltmeterSegments.Count != 2)
        {
            SetCurrentVoltMeterToZero();

            ShowBuildDoesNotMatchToScheme();
            return;
        }

        // The voltmeter is checked before the loop. A passing check has already set the reading,
        // even if the loop check below then fails.
        if (!CheckVoltmeter(voltmeterSegments, all))
        {
            ShowBuildDoesNotMatchToScheme();
            return;
        }

        if (currentBuildState == BuildState.BuildFirst && CheckBuildSegments(segments))
        {
            // As with the other stages, the stage only advances when a handler is subscribed.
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
            OnThirdMake?.Invoke();
            return;
        }

        ShowBuildDoesNotMatchToScheme();
    }

    private bool CheckBuildSegments(List<Segment> segments)
    {
        // Unlike the L0822 controller, the same loop is required in every stage.
        if (segments.Count != 4) return false;

        if (!ExistSegmentsWithConditions(segments, BATTERY, SWITCHER)) return false;
        if (!ExistSegmentsWithConditions(segments, SWITCHER, LAMP)) return false;
        if (!ExistSegmentsWithConditions(segments, LAMP, RESISTOR)) return false;
        if (!ExistSegmentsWithConditions(segments, RESISTOR, BATTERY)) return false;

        return true;
    }

    private bool CheckVoltmeter(List<Segment> voltmeterSegments, List<Connection> all)
    {
        var segmentOne = voltmeterSegments[0];
        var segmentTwo = voltmeterSegments[1];

        // First stage: the meter must sit on both sides of LAMP. It shows the voltage of the first
        // Lamp among the elements of `all`, so at least one lamp must be present.
        if (currentBuildState == BuildState.BuildFirst)
        {
            if (CheckSegmentPairWithConditions(segmentOne, segmentTwo, VOLTMETER, LAMP, LAMP, VOLTMETER))
            {
                var lamps = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Lamp).Cast<Lamp>().ToList();
                SetCurrentVoltMeterValue(lamps[0].Voltage);
                return true;
            }
            return false;
        }

        if (currentBuildState == BuildState.BuildSecond)
        {
            // Second stage: the meter spans RESISTOR and shows the first resistor's voltage.
            if (CheckSegmentPairWithConditions(segmentOne, segmentTwo, VOLTMETER, RESISTOR, RESISTOR, VOLTMETER))
            {
                var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Resistor).Cast<Resistor>().ToList();
                SetCurrentVoltMeterValue(resistors[0].Voltage);
                return true;
            }
            return false;
        }

        if (currentBuildState == BuildState.BuildThird)
        {
            // Third stage: the meter spans LAMP and RESISTOR together, and the reading is their
            // sum. For example, 2.5 V across the lamp plus 1.5 V across the resistor shows 4.0.
            if (CheckSegmentPairWithConditions(segmentOne, segmentTwo, VOLTMETER, LAMP, RESISTOR, VOLTMETER))
            {
                var lamps = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Lamp).Cast<Lamp>().ToList();
                var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Resistor).Cast<Resistor>().ToList();
                SetCurrentVoltMeterValue(lamps[0].Voltage + resistors[0].Voltage);
                return true;
            }
            return false;
        }

        return false;
    }
}
