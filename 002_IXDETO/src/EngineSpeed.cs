using UnityEngine;

/// <summary>
/// Holds a reference to the engine speed slider; no behaviour is attached here.
/// </summary>
public class EngineSpeed : MonoBehaviour
{
	public Slider engineSpeedSlider;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
