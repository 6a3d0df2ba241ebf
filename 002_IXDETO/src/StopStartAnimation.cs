using UnityEngine;

/// <summary>
/// Stops the attached animation at Start and resets its wrap mode so it does not loop.
/// </summary>
public class StopStartAnimation : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        GetComponent<Animation>().wrapMode = WrapMode.Default;
        GetComponent<Animation>().Stop();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

}
