/*
 * Resistor element: CustomStart builds a Resistor from its config entry. For multi-variant
 * resistors it also shows up and down buttons that step through a sorted list of allowed
 * resistances. Each step updates the model and label and asks the connection manager to
 * recalculate.
 */
using System.Collections.Generic;
using CircuitLib;
using UnityEngine;

public class ResistorBehaviour : ElementBehaviour
{
    public TextMesh ResistanceIndicator;
    public ResistorBehaviourChangeButton UpButton;
    public ResistorBehaviourChangeButton DownButton;

    private Resistor resistor;

    /// <summary>
    /// Index in values of the current resistance; only meaningful for multi-variant resistors.
    /// </summary>
    private int currentValuePosition = 0;

    /// <summary>
    /// Sorted ascending; duplicates from OtherResistance are kept.
    /// </summary>
    List<float> values = new List<float>();

    private PlaygroundConfigurator.ResistorConfig config;

    public override void UpdateIndicators()
    {
        if (resistor == null)
            return;
        ResistanceIndicator.text = "R = " + resistor.Resistance;
    }

    public override Element GetCalculableElement()
    {
        return resistor;
    }

    public override void CustomStart()
    {
        config = Playground.Instance.Configurator.ResistorConf[SamplesCount()-1];
        CheckConfig(config);
        resistor = new Resistor(config.Resistance) {Name = gameObject.name};

        ResistanceIndicator.gameObject.SetActive(config.ShowResistance);
        
        // Both buttons are hidden for a single-value resistor, and without them the click handlers
        // are never subscribed.
        UpButton.gameObject.SetActive(config.IsMultiVariantResistor);
        DownButton.gameObject.SetActive(config.IsMultiVariantResistor);

        if (config.IsMultiVariantResistor)
        {
            UpButton.OnClick += OnUpClick;
            DownButton.OnClick += OnDownClick;
            foreach (var r in config.OtherResistance)
            {
                values.Add(r);
            }

            // The configured resistance is added if missing, so IndexOf below always finds it.
            if (!values.Contains(config.Resistance))
            {
                values.Add(config.Resistance);
            }

            values.Sort();

            currentValuePosition = values.IndexOf(config.Resistance);

        }
    }

    /// <summary>
    /// Reading this moves the index and wraps around: with [10, 20, 30] at index 2 it returns 10.
    /// </summary>
    float NextValue
    {
        get
        {
            currentValuePosition++;
            if (currentValuePosition >= values.Count)
            {
                currentValuePosition = 0;
            }
            return values[currentValuePosition];
        }
    }
    
    /// <summary>
    /// Reading this moves the index back and wraps to the last entry: at index 0 with three values
    /// it returns 30.
    /// </summary>
    float PreviousValue
    {
        get
        {
            currentValuePosition--;
            if (currentValuePosition < 0)
            {
                currentValuePosition = values.Count-1;
            }
            return values[currentValuePosition];
        }
    }

    private void OnDownClick()
    {
        resistor.Resistance = PreviousValue;
        UpdateIndicators();
        // The same recalculation hook the rheostat uses.
        Playground.Instance.PlaygroundConnectionManager.OnReostatChange();
    }

    private void OnUpClick()
    {
        resistor.Resistance = NextValue;
        UpdateIndicators();
        Playground.Instance.PlaygroundConnectionManager.OnReostatChange();
    }

    protected override int SamplesCount()
    {
        return FindObjectsOfType<ResistorBehaviour>().Length;
    }

    protected override int MaxSamplesCount()
    {
        return Playground.Instance.Configurator.Resistors;
    }

    protected override string PrefabName()
    {
        return "Resistor";
    }

    protected override bool HaveNoSampleInPalette()
    {
        return CheckHaveNoSampleInPalette<ResistorBehaviour>();
    }
}
