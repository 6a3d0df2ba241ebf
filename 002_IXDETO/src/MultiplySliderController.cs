/*
 * Enables the shared slider and its collider only while this object is pressed, pointing the
 * slider at this transform. Start and mouse release disable both.
 */
using UnityEngine;

public class MultiplySliderController : MonoBehaviour 
{
	public Slider slider;

	void Start () 
	{
		slider.enabled = false;
		slider.gameObject.GetComponent<Collider> ().enabled = false;
	}

	void Update () 
	{
	
	}

	void OnMouseDown()
	{
		slider.slideObject = transform;
		slider.enabled = true;
		slider.gameObject.GetComponent<Collider> ().enabled = true;
	}

	void OnMouseUp()
	{
		slider.enabled = false;
		slider.gameObject.GetComponent<Collider> ().enabled = false;
	}
}
