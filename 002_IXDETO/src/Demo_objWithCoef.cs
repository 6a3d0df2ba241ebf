/*
 * Holds a numeric value, draws a wire sphere of the given radius as an editor gizmo, and measures
 * distance to another object.
 */
using UnityEngine;

public class Demo_objWithCoef : MonoBehaviour {
    public float value;
    public float radius = 1f;
	public float getValue () {
        return value;
	}
    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(transform.position, radius);    
    }
    public float DistanceToObject(GameObject s) {
        return Vector3.Distance(transform.position, s.transform.position);
    }
}
