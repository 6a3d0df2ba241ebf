using UnityEngine;

/// <summary>
/// Has no behaviour of its own in this file.
/// </summary>
public class DummyForCoroutines : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
