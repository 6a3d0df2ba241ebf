/*
 * Steers and loads the floating object. The public Turn, Forward, Back and ChangeMass methods
 * apply torque, force or a mass change scaled by a factor, and Update maps the arrow keys and
 * Space to the same effects. OnGUI shows the object's name, its mass and the Volume of its
 * L0708_Floater in a lower-left panel.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

using GUI=UnityEngine.GUILayout;

public class L0708_ObjectController : MonoBehaviour
{
    public float RotateFactor = 1f;
    public float DifferenceMass = 0.1f;
    public float AccelerationFactor = 8.0f;

    public L0708_ObjectController() {}

    public void TurnRight(float factor = 1f)
    {
        // Torque acts about the object's own up axis, so turning follows its current tilt.
        GetComponent<Rigidbody>().AddTorque(transform.rotation * Vector3.up * RotateFactor * factor);
    }
    public void TurnLeft(float factor = 1f)
    {
        GetComponent<Rigidbody>().AddTorque(transform.rotation * Vector3.up * -RotateFactor * factor);
    }
    public void Forward(float factor = 1f)
    {
        GetComponent<Rigidbody>().AddForce(transform.rotation * Vector3.forward * AccelerationFactor * factor, ForceMode.Force);
    }

    public void Back(float factor = 1f)
    {

        GetComponent<Rigidbody>().AddForce(-(transform.rotation * Vector3.forward) * AccelerationFactor * factor, ForceMode.Force);
    }

    public void ChangeMass(float value)
    {
        // There is no lower bound here, unlike the UpArrow path in Update.
        GetComponent<Rigidbody>().mass += value;
    }

	// Update is called once per frame
	void Update()
    {
	    if (Input.GetKey(KeyCode.RightArrow))
	    {
	        GetComponent<Rigidbody>().AddTorque(transform.rotation*Vector3.up*RotateFactor);
	    }
	    if (Input.GetKey(KeyCode.LeftArrow))
	    {
	        GetComponent<Rigidbody>().AddTorque(transform.rotation * Vector3.up * -RotateFactor);
	    }
	    if (Input.GetKey(KeyCode.DownArrow))
	    {
	        // DownArrow adds DifferenceMass on every frame the key is held, so the rate of change
	        // depends on the frame rate.
	        GetComponent<Rigidbody>().mass = gameObject.GetComponent<Rigidbody>().mass + DifferenceMass;

	    }
	    if (Input.GetKey(KeyCode.UpArrow)&&GetComponent<Rigidbody>().mass>0.019)
	    {
	        GetComponent<Rigidbody>().mass = GetComponent<Rigidbody>().mass - DifferenceMass;
	    }

	    if (Input.GetKey(KeyCode.Space))
	    {
	        GetComponent<Rigidbody>().AddForce(transform.rotation * Vector3.forward * AccelerationFactor, ForceMode.Force);
	    }
	}
    void OnGUI()
    {

        // The panel is 250 by 400 pixels and is anchored 400 pixels above the bottom edge of the
        // screen.
        GUI.BeginArea(new Rect(0,Screen.height-400,250,400));
        GUI.Label("Объект:" +gameObject.name);
        
        GUI.BeginHorizontal();
        GUI.Label("Масса:");
        GUI.Label(GetComponent<Rigidbody>().mass.ToString());
        
        GUI.EndHorizontal();

        GUI.BeginHorizontal();
        GUI.Label("Объем:");
        GUI.Label(gameObject.GetComponent<L0708_Floater>().Volume.ToString());
        
        GUI.EndHorizontal();
        GUI.EndArea();
    }
}
