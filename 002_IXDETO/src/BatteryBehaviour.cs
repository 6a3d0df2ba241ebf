/*
 * Wraps a circuit battery: CustomStart builds it from this instance's configuration entry, and
 * UpdateIndicators writes its current and voltage to two text meshes. The remaining overrides give
 * the count, the limit and the prefab name.
 */
using CircuitLib;
using UnityEngine;

public class BatteryBehaviour : ElementBehaviour
{
    public TextMesh AmperageIndicator, VoltageIndicator;

    private Battery battery = null;

    public override void CustomStart()
    {
        base.CustomStart();
        // The entry index is the number of batteries in the scene minus one, so the first battery
        // reads entry 0.
        PlaygroundConfigurator.BatteryConfig config = Playground.Instance.Configurator.BatteryConf[SamplesCount() - 1];
        CheckConfig(config);
        this.battery = new Battery(0, config.Voltage, 0)
        {
            Name = gameObject.name
        };
        AmperageIndicator.gameObject.SetActive(config.ShowAmperage);
        VoltageIndicator.gameObject.SetActive(config.ShowVoltage);
        // Terminal A is marked positive and terminal B negative.
        battery.A.Status = Element.Cleat.CleatStatus.POSITIVE;
        battery.B.Status = Element.Cleat.CleatStatus.NEGATIVE;
    }

    public override Element GetCalculableElement()
    {
        return battery;
    }

    public override void UpdateIndicators()
    {
        // There is no battery until CustomStart has run, so the texts stay as they are until then.
        if (battery == null)
            return;
        AmperageIndicator.text = "I = " + battery.Amperage;
        VoltageIndicator.text = "U = " + battery.Voltage;
    }

    protected override int SamplesCount()
    {
        return FindObjectsOfType<BatteryBehaviour>().Length;
    }

    protected override int MaxSamplesCount()
    {
        return Playground.Instance.Configurator.Batteries;
    }

    protected override string PrefabName()
    {
        return "Battery";
    }

    protected override bool HaveNoSampleInPalette()
    {
        return this.CheckHaveNoSampleInPalette<BatteryBehaviour>();
    }
}
