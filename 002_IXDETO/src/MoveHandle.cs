/*
 * Moves MoveTarget along a local axis of this object as the attached DragHandlers report drags.
 * The accumulated offset, CurrentValue, is kept within Min to Max.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveHandle : MonoBehaviour {

    public Vector3 LocalDirection;
    public float Min;
    public float Max;
    public float CurrentValue;
    public Transform MoveTarget;
    public List<DragHandler> Handlers = new List<DragHandler> ();

    void Start () {
        foreach (DragHandler h in Handlers) {
            h.onMove += (delta) => {
                var direction = transform.TransformDirection (LocalDirection).normalized;
                // Turns the pixel delta into a world ray through the handle's screen position
                // shifted by that delta.
                var drageDir = Camera.main.ScreenPointToRay (Camera.main.WorldToScreenPoint (transform.position) + delta).direction;

                var camDir = transform.position - Camera.main.transform.position;

                var vec = Vector3.Cross (direction, camDir);
                var den = Vector3.Cross (direction, camDir.normalized).magnitude;
                var vec2 = Vector3.Cross (drageDir, camDir.normalized);
                var delta2 = Vector3.Dot (vec, vec2) / den;
                var oldValue = CurrentValue;
                // Only the clamped change is applied. With CurrentValue 0.9, Max 1 and a raw step
                // of 0.3, the target moves 0.1 along the axis.
                CurrentValue = Mathf.Clamp (CurrentValue + delta2, Min, Max);
                delta2 = (CurrentValue - oldValue);
                MoveTarget.localPosition += delta2 * direction;
            };
        }
    }
}
