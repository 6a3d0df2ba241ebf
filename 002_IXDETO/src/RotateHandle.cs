/*
 * Rotates RotateTarget about the up axis of the dragged RotationHandler, by the angle the mouse
 * sweeps around that handler on the plane through it perpendicular to that axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotateHandle : MonoBehaviour {

    public Transform RotateTarget;
    public List<RotationHandler> Handlers = new List<RotationHandler> ();
    void Start () {
        foreach (RotationHandler h in Handlers) {
            // The lambda's transform parameter is the handler's transform and hides this
            // component's own.
            h.onMove += (pos, lastPos, transform) => {
                var direct = transform.up;
                var pl = new Plane (direct, transform.position);
                var rayTo = Camera.main.ScreenPointToRay (pos);
                var rayFrom = Camera.main.ScreenPointToRay (lastPos);

                float point1 = 0;
                float point2 = 0;
                // If either mouse ray misses the plane, this drag frame is ignored.
                if (pl.Raycast (rayTo, out point1) && pl.Raycast (rayFrom, out point2)) {
                    Vector3 actualVector = rayTo.GetPoint (point1) - rayFrom.GetPoint (point2);
                    var currentVector = (rayTo.GetPoint (point1) - transform.position).normalized;
                    var cr = Vector3.Cross (currentVector, actualVector);

                    // Dotting the cross product with the axis gives the signed sideways
                    // displacement. Dividing it by the radius approximates the swept angle in
                    // radians, which is then converted to degrees.
                    RotateTarget.transform.Rotate (direct, Vector3.Dot (direct, cr) * Mathf.Rad2Deg / (rayTo.GetPoint (point1) - transform.position).magnitude, Space.World);

                }
            };
        }
    }
}
