/*
 * Voltmeter element: CustomStart builds a Voltmeter model and UpdateIndicators shows either the
 * model's voltage or the value from CustomVoltage when it is set.
 */
using System;
using CircuitLib;
using UnityEngine;

public class VoltmeterBehaviour : ElementBehaviour
{
    /// <summary>
    /// When assigned, this replaces the model's voltage on the display.
    /// </summary>
    public Func<float> CustomVoltage;

    public PlaygroundDigitIndicator DigitIndicator;
    
    private Voltmeter voltmeter;

    public override void CustomStart()
    {
        base.CustomStart();
        var config = Playground.Instance.Configurator.VoltmeterConf[SamplesCount()-1];
        CheckConfig(config);
        // The config supplies only rotation; the model argument is fixed at 50.
        voltmeter = new Voltmeter(50) {Name = gameObject.name};
    }

    public override void UpdateIndicators()
    {
        if (voltmeter == null)
            return;

        // CustomVoltage is called on every refresh, so it should return the current reading.
        DigitIndicator.CurrentValue = CustomVoltage == null ? voltmeter.Voltage : CustomVoltage();
    }

    public override Element GetCalculableElement()
    {
        return voltmeter;
    }

    protected override int SamplesCount()
    {
        return FindObjectsOfType<VoltmeterBehaviour>().Length;
    }

    protected override int MaxSamplesCount()
    {
        return Playground.Instance.Configurator.Voltmeters;
    }

    protected override string PrefabName()
    {
        return "Voltmeter";
    }

    protected override bool HaveNoSampleInPalette()
    {
        return CheckHaveNoSampleInPalette<VoltmeterBehaviour>();
    }
}
