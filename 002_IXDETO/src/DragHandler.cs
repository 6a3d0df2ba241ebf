/*
 * Turns mouse drags on this object's collider into screen-space pixel deltas for onMove listeners,
 * and attaches a DragVisualisation if there isn't one.
 */
using UnityEngine;

public class DragHandler : MonoBehaviour {
    public System.Action<Vector3> onMove = (delta) => { };

    void Start () {
        if (GetComponent<Collider>() == null) {
            Debug.LogError ("Need collider to handle OnMouse*** events.");
        }
        var icc = GetComponent<DragVisualisation> ();
        if (icc == null) icc = gameObject.AddComponent<DragVisualisation> ();
    }

    Vector3 lastPos;

    void OnMouseDown () {
        lastPos = Input.mousePosition;
    }
    void OnMouseDrag () {
        // The delta is measured from the previous drag frame; on the first frame it is measured
        // from the press point set in OnMouseDown.
        onMove (Input.mousePosition - lastPos);
        lastPos = Input.mousePosition;
	}
}
