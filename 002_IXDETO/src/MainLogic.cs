using UnityEngine;

/// <summary>
/// Holds references to the two step objects; no behaviour is attached here.
/// </summary>
public class MainLogic : MonoBehaviour
{
    public GameObject Step1;
    public GameObject Step2;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
