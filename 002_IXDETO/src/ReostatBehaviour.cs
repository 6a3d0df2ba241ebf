/*
 * Rheostat element: a draggable handle reports a 0–1 fraction, which is mapped onto the model's
 * range of resistance. The result is rounded, the labels are refreshed and the connection manager
 * is told to recalculate. CustomStart builds the Reostat from the config and places the handle at
 * the fraction that matches the starting resistance.
 */
using CircuitLIbrary.Elements;
using UnityEngine;

public class ReostatBehaviour : ElementBehaviour
{
    public ReostatBehaviourHandle handle;
    public TextMesh MinResistanceIndicator;
    public TextMesh MaxResistanceIndicator;
    public TextMesh CurrentResistanceIndicator;

    private Reostat reostat;

    public override CircuitLib.Element GetCalculableElement()
    {
        return reostat;
    }

    public override void UpdateIndicators()
    {
        if (reostat == null)
            return;

        MinResistanceIndicator.text = "R = " + reostat.MinResistance;
        MaxResistanceIndicator.text = "R = " + reostat.MaxResistance;
        CurrentResistanceIndicator.text = "R = " + reostat.Resistance;
    }

    private void OnValueChange(float f)
    {
        if (reostat == null)
            return;
        // Linear map plus rounding: min 10, max 50 and f 0.5 give 30; Math.Round rounds halves to
        // even, so 12.5 gives 12.
        reostat.CurrentResistance =
            (float) System.Math.Round((reostat.MaxResistance - reostat.MinResistance) * f + reostat.MinResistance);
        UpdateIndicators();
        // The connection manager recalculates the circuit with the new resistance.
        Playground.Instance.PlaygroundConnectionManager.OnReostatChange();
    }

    public override void CustomStart()
    {
        var config = Playground.Instance.Configurator.ReostatConf[SamplesCount()-1];
        CheckConfig(config);
        reostat = new Reostat(config.Resistance, config.MinResistance, config.MaxResistance) {Name = name};

        MinResistanceIndicator.gameObject.SetActive(config.ShowMinResistance);
        MaxResistanceIndicator.gameObject.SetActive(config.ShowMaxResistance);
        CurrentResistanceIndicator.gameObject.SetActive(config.ShowCurrentResistance);
        
        // This is the inverse of the mapping in OnValueChange, so the handle starts where the
        // configured resistance sits.
        var startValue = (reostat.Resistance - reostat.MinResistance) / (reostat.MaxResistance - reostat.MinResistance);
        handle.Value = startValue;
        // Setting Value fires no callback, so the start position is not reported as a change.
        handle.OnValueChange = OnValueChange;
    }

    protected override int SamplesCount()
    {
        return FindObjectsOfType<ReostatBehaviour>().Length;
    }

    protected override int MaxSamplesCount()
    {
        return Playground.Instance.Configurator.Reostats;
    }

    protected override string PrefabName()
    {
        return "Reostat";
    }

    protected override bool HaveNoSampleInPalette()
    {
        return CheckHaveNoSampleInPalette<ReostatBehaviour>();
    }
}
