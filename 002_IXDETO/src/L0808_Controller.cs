/*
 * Checks a four-element L0808 series build and grades rheostat positions as a three-step
 * measurement sequence. The connection callbacks refresh the ammeter text, and a successful build
 * is checked against the ring only while in WaitMakeBuild. After that, CheckMeasure steps
 * currentLabState from WaitFirstMeasure through WaitThirdMeasure as the rheostat handle reaches
 * each required range. CurrentMeasure builds the reading that CheckMeasure grades.
 */
using System;
using System.Collections.Generic;
using CircuitLIbrary.Elements;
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

public class L0808_Controller : PlaygroundCircuitLabController
{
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
    /// Handle ranges are inclusive: 0.9 to 1 for the first step, 0.4 to 0.6 for the second, and 0
    /// to 0.1 for the third. For example, 0.95 in WaitFirstMeasure returns true and moves to
    /// WaitSecondMeasure, while 0.7 returns false at every step. The third step does not advance
    /// the state, and any other state returns false.
    /// </summary>
    public bool CheckMeasure(Measure measure)
    {
        if (currentLabState == LabState.WaitFirstMeasure)
        {
            if (measure.ReostatValue >= 0.9 && measure.ReostatValue <= 1)
            {
                currentLabState = LabState.WaitSecondMeasure;
                return true;
            }
        }
        else if (currentLabState == LabState.WaitSecondMeasure)
        {
            if (measure.ReostatValue >= 0.4 && measure.ReostatValue <= 0.6)
            {
                currentLabState = LabState.WaitThirdMeasure;
                return true;
            }
        }
        else if (currentLabState == LabState.WaitThirdMeasure)
        {
            if (measure.ReostatValue >= 0 && measure.ReostatValue <= 0.1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Voltage is the ammeter reading times the rheostat's resistance, e.g. 0.2 A across 10 Ω gives
    /// 2 V. The handle position is copied alongside for CheckMeasure to grade.
    /// </summary>
    public Measure CurrentMeasure()
    {
        float amp = AmValue();
        var reostatBehaviour = FindObjectOfType<ReostatBehaviour>();
        Reostat reostat = (Reostat)reostatBehaviour.GetCalculableElement();
        float voltage = amp * reostat.Resistance;
        return new Measure()
        {
            Amperage = amp,
            Resistance = reostat.Resistance,
            Voltage = voltage,
            ReostatValue = reostatBehaviour.handle.Value
        };
    }

    protected override void CustomStart()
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
        // The ammeter text is refreshed on every successful build; no voltmeter is read here.
        UpdateAmperageTextInfo();
        if (currentLabState == LabState.WaitMakeBuild)
        {
            var recievedBuildString = CircuitLIbrary.Utils.ConnectionsToString(connections);
            var segments = PlaygroundCircuitParserByReplacement.Parse(recievedBuildString);
            // Exactly four segments are required, forming battery, ammeter, rheostat, switcher and
            // back to battery.
            if (segments.Count != 4)
            {
                ShowBuildDoesNotMatchToScheme();
                return;
            }
            if (!ExistSegmentsWithConditions(segments, BATTERY, AMPERMETER) ||
                !ExistSegmentsWithConditions(segments, AMPERMETER, REOSTAT) ||
                !ExistSegmentsWithConditions(segments, REOSTAT, SWITCHER) ||
                !ExistSegmentsWithConditions(segments, SWITCHER, BATTERY))
            {
                ShowBuildDoesNotMatchToScheme();
                return;
            }
            // Unlike L0807, the state is set before the callback runs, and only when a listener
            // exists.
            if (OnMakeBuild != null)
            {
                currentLabState = LabState.WaitFirstMeasure;
                OnMakeBuild();
            }
        }
    }
}
