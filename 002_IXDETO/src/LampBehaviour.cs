/*
 * Lamp element: CustomStart builds a Lamp model from the per-lamp config entry, sizes the glow
 * planes by rated power and shows the configured labels. UpdateIndicators sets each plane's tint
 * alpha from the model's Capacity and refreshes the labels.
 */
using CircuitLib;
using UnityEngine;

public class LampBehaviour : ElementBehaviour
{
    public TextMesh ResistanceIndicator;
    public TextMesh PowerIndicator;
    public GameObject[] LightningPlanes;

    private Lamp lamp;

    public override void UpdateIndicators()
    {
        if (lamp == null)
            return;

        foreach (var lightningPlane in LightningPlanes)
        {
            // Only the alpha channel changes, so the planes keep their colour and fade with
            // Capacity.
            var oldColor = lightningPlane.GetComponent<Renderer>().material.GetColor("_TintColor");

            var newColor = new Color(oldColor.r, oldColor.g,oldColor.b, lamp.Capacity);
            lightningPlane.GetComponent<Renderer>().material.SetColor("_TintColor", newColor);
            ResistanceIndicator.text = "R = " + lamp.Resistance;
            PowerIndicator.text = "P = " + lamp.RatedPower;
        }
    }

    public override Element GetCalculableElement()
    {
        return lamp;
    }


    public override void CustomStart()
    {
        // SamplesCount includes this lamp, so the first lamp uses entry 0; more lamps than entries
        // throws.
        var config = Playground.Instance.Configurator.LampConf[SamplesCount()-1];
        CheckConfig(config);
        lamp = new Lamp(config.Resistance,config.RatedPower) {Name = gameObject.name};
        foreach (var lightningPlane in LightningPlanes)
        {
            // Glow size is proportional to rated power: 40 gives scale 1.
            lightningPlane.transform.localScale = Vector3.one * lamp.RatedPower * 0.025f;
        }

        // Labels may be hidden, but their text is set either way.
        ResistanceIndicator.gameObject.SetActive(config.ShowResistance);
        PowerIndicator.gameObject.SetActive(config.ShowRatedPower);
        
        ResistanceIndicator.text = "R = " + lamp.Resistance;
        PowerIndicator.text = "P = " + lamp.RatedPower;
    }

    protected override int SamplesCount()
    {
        return FindObjectsOfType<LampBehaviour>().Length;
    }

    protected override int MaxSamplesCount()
    {
        return Playground.Instance.Configurator.Lamps;
    }

    protected override string PrefabName()
    {
        return "Lamp";
    }

    protected override bool HaveNoSampleInPalette()
    {
        return CheckHaveNoSampleInPalette<LampBehaviour>();
    }
}
