using UnityEngine;

/// <summary>
/// Start and Update have no body, so this component does nothing itself.
/// </summary>
public class Demo_08_16_randomMovement : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
