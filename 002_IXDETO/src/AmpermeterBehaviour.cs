/*
 * Wraps a circuit ammeter for the playground: CustomStart creates the Ammeter,
 * GetCalculableElement passes it to the circuit, and UpdateIndicators copies its reading to the
 * digit display. The other overrides give the scene count, the configured maximum and the prefab
 * name.
 */
using System;
using CircuitLib;
using UnityEngine;

public class AmpermeterBehaviour : ElementBehaviour
{

    public Func<float> CustomAmperage;
    public PlaygroundDigitIndicator DigitIndicator;
    private Ammeter ammeter;

    public override Element GetCalculableElement()
    {
        return ammeter;
    }

    public override void UpdateIndicators()
    {
        if (ammeter == null)
            return;

        // When CustomAmperage is set, its value is shown instead of the measured current.
        DigitIndicator.CurrentValue = CustomAmperage == null ? ammeter.Amperage : CustomAmperage();
    }

    public override void CustomStart()
    {
        // The index is the current number of ammeters in the scene minus one, so with three
        // present, entry 2 is read.
        PlaygroundConfigurator.AmpermeterConfig config = Playground.Instance.Configurator.AmpermeterConf[SamplesCount() - 1];
        CheckConfig(config);
        ammeter = new Ammeter(0.00001f, 0, 0)
        {
            Name = gameObject.name
        };
    }

    protected override int SamplesCount()
    {
        return FindObjectsOfType<AmpermeterBehaviour>().Length;
    }

    protected override int MaxSamplesCount()
    {
        return Playground.Instance.Configurator.Ampermeters;
    }

    protected override string PrefabName()
    {
        return "Ammeter";
    }

    protected override bool HaveNoSampleInPalette()
    {
        return this.CheckHaveNoSampleInPalette<AmpermeterBehaviour>();
    }
}
