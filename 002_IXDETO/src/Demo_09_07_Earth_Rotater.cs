using UnityEngine;

public class Demo_09_07_Earth_Rotater : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Orbits the parent at 2 degrees per second about world up; a parent is required.
        transform.RotateAround(transform.parent.position, new Vector3(0, 1, 0), 2f*Time.deltaTime);
	}
}
