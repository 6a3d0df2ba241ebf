using UnityEngine;

/// <summary>
/// Horizontal drag slider that maps slideObject's local x between the min and max markers onto the
/// range minf..maxf.
/// </summary>
public class Slider : MonoBehaviour
{
	public GameObject linkedAnimation;
	public Transform min;
	public Transform max;
	public Transform slideObject;
	public float value;
	public float minf;
	public float maxf;
	/// <summary>
	/// Listeners receive the value in minf..maxf units, not the 0..1 normalized form.
	/// </summary>
	public delegate void OnChangeValue(float value);
	public OnChangeValue evenChangeValue;

	int guid;


	MoveSliderValue msValue;

	void Start ()
	{
		msValue = GetComponent<MoveSliderValue> ();
		// Stored so Update can tell whether a raycast hit this slider or another one in the scene.
		guid = GetInstanceID ();
		// Pushes the inspector value to listeners once so they start in sync with the slider.
		if (evenChangeValue != null)
			evenChangeValue (this.value);
	}

	public void SetValue (float v)
	{
		slideObject.transform.localPosition = new Vector3 (
			FloatExtention.Remap (v, minf, maxf, min.transform.localPosition.x, max.transform.localPosition.x),
			slideObject.transform.localPosition.y,
			slideObject.transform.localPosition.z);
		value = v;
		if (evenChangeValue != null)
			evenChangeValue (v);

	}

	/// <summary>
	/// Takes 0..1, stores the remapped value and moves the handle, but never raises
	/// evenChangeValue.
	/// </summary>
	public void SetValueNormalized (float v)
	{
		v = FloatExtention.Remap (v, 0, 1, minf, maxf);
		slideObject.transform.localPosition = new Vector3 (
			FloatExtention.Remap (v, minf, maxf, min.transform.localPosition.x, max.transform.localPosition.x),
			slideObject.transform.localPosition.y,
			slideObject.transform.localPosition.z);
		value = v;
	}

	void Update ()
	{

		if (Input.GetMouseButton (0)) {
			RaycastHit hit = new RaycastHit ();      
			//build the ray that shoots in the direction of where the mouse is pointng to
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// The mask inverts LabCollider, so colliders on that layer never block or receive the
			// drag ray.
			if (Physics.Raycast (ray, out hit, 50, ~LayerMask.GetMask("LabCollider"))) {
				if (hit.collider.GetComponent<Slider>() == null)
						return;
				if (hit.collider.GetComponent<Slider>().GetInstanceID() == guid) {

					// A manual drag cancels any automatic movement in progress so the two do not
					// fight over the handle.
					if (msValue != null && msValue.isMove)
						msValue.StopMove();


					Vector3 pos = new Vector3(transform.InverseTransformPoint(hit.point).x, 0f, 0f);
					slideObject.transform.localPosition = pos;
					// Maps the handle x between the min and max markers onto minf..maxf; the x is
					// clamped to the markers first, so the value stays within minf..maxf.
					value = FloatExtention.Remap (
						Mathf.Clamp (slideObject.transform.localPosition.x, min.transform.localPosition.x, max.transform.localPosition.x),
						min.transform.localPosition.x, max.transform.localPosition.x, minf, maxf);
					if (evenChangeValue != null)
						evenChangeValue (value);


					// Clamps the handle position to the markers; value was already computed from
					// the clamped x.
					if (slideObject.transform.localPosition.x > max.transform.localPosition.x) {

						slideObject.transform.localPosition = new Vector3 (
							max.transform.localPosition.x,
							slideObject.transform.localPosition.y,
							slideObject.transform.localPosition.z);
					}
					if (slideObject.transform.localPosition.x < min.transform.localPosition.x) {
						slideObject.transform.localPosition = new Vector3 (
							min.transform.localPosition.x,
							slideObject.transform.localPosition.y,
							slideObject.transform.localPosition.z);
					}
				}
			}
		}
	}
}
