/*
 * Orbits the camera around target while the right mouse button is held; otherwise the scroll wheel
 * zooms along the view direction, with distance kept between zoomMin and zoomMax.
 */
using UnityEngine;

[AddComponentMenu("Infinite Camera-Control/Mouse Orbit with zoom")]

public class CamOrbit : MonoBehaviour {

	public Transform target;
	public float distance;

	public float xSpeed = 12f;
	public float ySpeed = 12f;

	public float scrollSpeed = 10f;

	public float zoomMin = 1f;
	public float zoomMax = 20f;

	public Vector3 position;
	public bool isActivated = false;
	
	private float x = 0f;
	private float y = 0f;
	
	// Use this for initialization
	void Start () {

    // Seeding yaw and pitch from the current rotation keeps the first orbit step from snapping the
    // camera.
    Vector3 angles = transform.eulerAngles;
    x = angles.y;
    y = angles.x;
	}
	
	// Update is called once per frame
	void LateUpdate () {


    if (Input.GetMouseButtonDown(1)){
      isActivated = true;
    }

    if (Input.GetMouseButtonUp(1)){
      isActivated = false;
    }

		if (target && isActivated) 
		{
			
        x += Input.GetAxis("Mouse X") * xSpeed;
        y -= Input.GetAxis("Mouse Y") * ySpeed;

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        // This local position shadows the field, so the public position field changes only when
        // zooming.
        Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
				
			transform.rotation = rotation;
			transform.position = position;
	} else if (Input.GetAxis("Mouse ScrollWheel") != 0) {
			// Distance is re-measured from the actual position first; e.g. at 10 units with scroll
			// 0.1 and scrollSpeed 10 the new distance is 9.
			distance = Vector3.Distance (transform.position, target.position);
			distance = ZoomLimit (distance - Input.GetAxis ("Mouse ScrollWheel") * scrollSpeed, zoomMin, zoomMax);
			position = -transform.forward * distance + target.position;
			transform.position = position;
		}
	}

 /// <summary>
 /// Clamps dist to the range; e.g. 25 with min 1 and max 20 gives 20.
 /// </summary>
 public static float ZoomLimit (float dist, float min, float max) {
		if (dist < min) {
			dist = min;
		} if (dist > max) {
			dist = max;
		}
      return dist;
 }
}
