using UnityEngine;

/// <summary>
/// Settings panel that holds no controls of its own.
/// </summary>
public class ControlSettingsPanel : ParentSettingsPanel {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
