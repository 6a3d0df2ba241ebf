/*
 * Fills the palette with one sample element per type that the playground configurator allows,
 * stacking them in fixed type order down a column five units tall. Start calls Init, which places
 * the samples and then raises OnInit before IsInit becomes true; ElementCreate only relays a
 * created element to OnElementCreated.
 */
using UnityEngine;
using System;

/// <summary>
/// Playground palette.
/// </summary>
public class PlaygroundPalette : MonoBehaviour {

	public bool IsInit { get; private set; }

	public Transform Palette;

	public Action OnInit = delegate {};
	public Action<ElementBehaviour> OnElementCreated = delegate(ElementBehaviour behaviour) {};

	private PlaygroundConfigurator configurator;

	public void ElementCreate(ElementBehaviour element) {
		OnElementCreated (element);
	}

	public void Init() {
		configurator = Playground.Instance.Configurator;

		// Slots are numbered from 1 across only the types with a count above zero, so skipped
		// types leave no gaps.
		int position = 1; 
		if (configurator.Ampermeters > 0) {
			LoadElementBehaviour("Ammeter", position++);
		}
		if (configurator.Batteries > 0) {
			LoadElementBehaviour("Battery", position++);
		}
		if (configurator.Lamps > 0) {
			LoadElementBehaviour("Lamp", position++);
		}
		if (configurator.Resistors > 0) {
			LoadElementBehaviour("Resistor", position++);
		}
		if (configurator.Switchers > 0) {
			LoadElementBehaviour("Switcher", position++);
		}
		if (configurator.Voltmeters > 0) {
			LoadElementBehaviour("Voltmeter", position++);
		}
		if (configurator.Reostats > 0) {
			LoadElementBehaviour("Reostat", position++);
		}
	

		OnInit ();
		IsInit = true;
	}

	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LoadElementBehaviour(string prefabName, int position) {
		GameObject gameObject = Instantiate(Resources.Load(prefabName)) as GameObject;
		ElementBehaviour behaviour = gameObject.GetComponent<ElementBehaviour>();


		// The name is set before InvalidateName runs.
		gameObject.name = prefabName + "0"; 
		behaviour.InvalidateName ();


		behaviour.transform.parent = Palette;

		// Each slot is 5 / CountOfTypes tall and the sample sits at its centre; with 4 types, slot
		// 1 spans 0 to 1.25 and lands at 1.25 - 2.5 - 0.625 = -1.875, slot 4 at 1.875.
		float min = (((float)position - 1.0f) / (float)configurator.CountOfTypes) * 5;
		float max = ((float)position / (float)configurator.CountOfTypes) * 5;

		float y = (max - min) / 2;

		behaviour.transform.localPosition = new Vector3(0, max - 2.5f - y, -0.15f);
		behaviour.transform.localRotation = Quaternion.Euler(0, 180, 180);
	}
}
