/*
 * Runs a three-step circuit exercise. It gives the ammeter a custom current source and shows the
 * current after every build attempt. On a successful build it parses the connections into segments
 * and compares them with the scheme for the current step. A matching build moves currentBuildState
 * from BuildFirst to BuildSecond to BuildThird and raises OnFirstBuild, OnSecondBuild or
 * OnThirdBuild, which L0805_Actions forwards to PlayMaker.
 */
using System.Collections.Generic;
using CircuitLib;
using CircuitLIbrary;
using UnityEngine;

public class L0805_Controlller : PlaygroundCircuitLabController
{
    public float AmmeterValue;

    protected override void CustomStart()
    {
        // Spins until Palette.IsInit is true, blocking the thread meanwhile, so the lookup and
        // subscriptions below run only against an initialised palette.
        while (!Playground.Instance.Palette.IsInit)
        {
        }

        var ammeter = FindObjectOfType<AmpermeterBehaviour>();
        ammeter.CustomAmperage = CustomAmperage;

        Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild += OnSuccessBuild;
        Playground.Instance.PlaygroundConnectionManager.OnFailureBuild += OnFailureBuild;

        // FindObjectOfType above covers one ammeter already in the scene; this handler gives the
        // same delegate to each ammeter the palette creates later.
        Playground.Instance.Palette.OnElementCreated += behaviour =>
        {
            if (behaviour is AmpermeterBehaviour ammeter1)
                ammeter1.CustomAmperage = CustomAmperage;
        };
    }

    private void OnFailureBuild()
    {
        var ammeter = FindObjectOfType<AmpermeterBehaviour>();
        // Without an ammeter or its delegate, the label shows I = 0 A instead of calling the
        // delegate.
        if (ammeter == null || ammeter.CustomAmperage == null)
        {
            GUIManager.Instance.TextInfoSecond.label.text = "I = " + 0 + " A ";
            return;
        }

        GUIManager.Instance.TextInfoSecond.label.text = "I = " + ammeter.CustomAmperage() + " A ";
    }

    private void OnSuccessBuild(List<Connection> connections, List<Connection> all)
    {
        var ammeter = FindObjectOfType<AmpermeterBehaviour>();
        GUIManager.Instance.TextInfoSecond.label.text = "I = " + ammeter.CustomAmperage() + " A ";
        Debug.LogWarning("OnSuccessBuild " + CircuitLIbrary.Utils.ConnectionsToString(connections));
        var segments = PlaygroundCircuitParserByReplacement.Parse(CircuitLIbrary.Utils.ConnectionsToString(connections));

        // Each step checks a closed loop of four segments in its own order. The first is
        // battery-lamp-ammeter-switcher, the second battery-lamp-switcher-ammeter, and the third
        // battery-ammeter-lamp-switcher.
        if (currentBuildState == BuildState.BuildFirst)
        {
            if (!CheckForFirstBuild(segments))
                ShowBuildDoesNotMatchToScheme();
        }
        else if (currentBuildState == BuildState.BuildSecond)
        {
            if (!CheckForSecondBuild(segments))
                ShowBuildDoesNotMatchToScheme();
        }
        else if (currentBuildState == BuildState.BuildThird)
        {
            if (!CheckForThirdBuild(segments))
                ShowBuildDoesNotMatchToScheme();
        }
    }

    private bool CheckForFirstBuild(List<Segment> segments)
    {
        if (segments.Count != 4)
            return false;
        if (!ExistSegmentsWithConditions(segments, BATTERY, LAMP) ||
            !ExistSegmentsWithConditions(segments, LAMP, AMPERMETER) ||
            !ExistSegmentsWithConditions(segments, AMPERMETER, SWITCHER) ||
            !ExistSegmentsWithConditions(segments, SWITCHER, BATTERY))
            return false;

        // The state moves on before the event fires, so handlers already see the next step.
        currentBuildState = BuildState.BuildSecond;

        OnFirstBuild();
        return true;
    }

    private bool CheckForSecondBuild(List<Segment> segments)
    {
        if (segments.Count != 4)
            return false;
        if (!ExistSegmentsWithConditions(segments, BATTERY, LAMP) ||
            !ExistSegmentsWithConditions(segments, LAMP, SWITCHER) ||
            !ExistSegmentsWithConditions(segments, SWITCHER, AMPERMETER) ||
            !ExistSegmentsWithConditions(segments, AMPERMETER, BATTERY))
            return false;

        currentBuildState = BuildState.BuildThird;
        OnSecondBuild();
        return true;
    }

    private bool CheckForThirdBuild(List<Segment> segments)
    {
        if (segments.Count != 4)
            return false;
        if (!ExistSegmentsWithConditions(segments, BATTERY, AMPERMETER) ||
            !ExistSegmentsWithConditions(segments, AMPERMETER, LAMP) ||
            !ExistSegmentsWithConditions(segments, LAMP, SWITCHER) ||
            !ExistSegmentsWithConditions(segments, SWITCHER, BATTERY))
        {
            ShowBuildDoesNotMatchToScheme();
            return false;
        }


        // The third step leaves currentBuildState at BuildThird, so every later matching build
        // raises OnThirdBuild again.
        OnThirdBuild();
        return true;
    }

    /// <summary>
    /// Reads the circuit's computed current while the simulation runs and zero otherwise.
    /// </summary>
    private float CustomAmperage()
    {
        Debug.LogWarning("Work CustomAmperage");
        if (Playground.Instance.IsRunnning)
            return AmValue();
        else
            return 0f;
    }
}
