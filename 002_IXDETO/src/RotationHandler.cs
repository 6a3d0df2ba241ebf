/*
 * Passes each drag frame to onMove as the current and previous mouse positions plus this
 * transform, and adds a RotationVisualisation if it is missing.
 */
using UnityEngine;

public class RotationHandler : MonoBehaviour {
	public System.Action<Vector3, Vector3, Transform> onMove = (pos, lastPos, tr) => { };

	void Start () {
		var icc = GetComponent<RotationVisualisation> ();
		if (icc == null) icc = gameObject.AddComponent<RotationVisualisation> ();
	}
	Vector3 lastPos;
	void OnMouseDown () {
		lastPos = Input.mousePosition;
	}
	void OnMouseDrag () {
		onMove (Input.mousePosition,lastPos, transform);
		lastPos = Input.mousePosition;
	}
}
