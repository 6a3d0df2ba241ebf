using UnityEngine;

/// <summary>
/// This same as a pair keyImage - description + buttonDown
/// </summary>
public class HelpDialogItem : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {}
}
