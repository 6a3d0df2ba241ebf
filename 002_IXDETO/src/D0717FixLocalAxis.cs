using UnityEngine;

public class D0717FixLocalAxis : MonoBehaviour {

	void Awake ()
	{
		
	}

	void Start ()
	{
		// Gravity is switched off once at Start; nothing else in this component touches the body.
		GetComponent<Rigidbody>().useGravity = false;

	}
	
	// Update is called once per frame
	void Update ()
	{

		
	}
}
